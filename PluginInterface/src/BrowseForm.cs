/*
 * Shows a web page in a window filled by a browser control, with the page address as its title.
 */
using System;
using System.Windows.Forms;

namespace PluginInterface
{
    /// <summary>
    /// 显示指定网页的窗体
    /// </summary>
    public class BrowseForm : Form
    {
        private WebBrowser webBrowser = new WebBrowser();

        public Uri Uri { get; private set; }

        public BrowseForm(Uri uri)
        {
            this.Uri = uri;
            // A null uri throws here, before any control is created.
            this.Text = uri.ToString();
            this.webBrowser.Dock = DockStyle.Fill;
            this.Controls.Add(this.webBrowser);
            this.webBrowser.Navigate(uri);
        }
    }
}
