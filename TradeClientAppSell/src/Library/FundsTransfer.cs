/*
 * Window filling itself with a browser control that navigates to the given address and drops the
 * "fundsTransfer" entry from Global.HtForm when closed.
 */
using System;
using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 资金划转：打开配置中 AddressTransfer 的页面
    /// </summary>
    public class FundsTransfer : Form
    {
        public FundsTransfer(string url)
        {
            Text = "资金划转";
            Size = new System.Drawing.Size(800, 600);
            WebBrowser webBrowser = new WebBrowser();
            webBrowser.Dock = DockStyle.Fill;
            Controls.Add(webBrowser);
            // new Uri throws UriFormatException on a relative or malformed address, before the
            // form can be shown.
            webBrowser.Navigate(new Uri(url));
            // 关闭后从已打开窗体中去掉，再点划转按钮时重新打开
            FormClosed += delegate { Global.HtForm.Remove("fundsTransfer"); };
        }
    }
}
