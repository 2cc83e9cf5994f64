/*
 * Members the plugin host uses on the main form: a server-change event, selecting a commodity and
 * price from the quote view, and closing with local data saved first.
 */
using System;

namespace TradeClientAppSell
{
    /// <summary>
    /// 插件调用的主窗体成员
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// 与服务器的连接中断时发生，插件据此重新选择线路
        /// </summary>
        public event EventHandler ChangeServerEvent;

        /// <summary>
        /// 行情中选中藏品：下单区选中该藏品（当前市场没有时换到有它的市场），买入填卖价，卖出填买价
        /// </summary>
        public void SetOrderInfo(string commodityID, float buyPrice, float sellPrice)
        {
            // Tries each market at most once. It searches the current commodity list, then moves
            // to the next market, wrapping with modulo; with 3 markets starting at 1, it tries 1,
            // 2 and 0 and ends back on 1.
            for (int m = 0; m < comboMarKet.Items.Count; m++)
            {
                // The trailing space makes "10" match only "10 …" and not "1001 …".
                int i = comboCommodity.FindString(commodityID + " ");
                if (i >= 0)
                {
                    comboCommodity.SelectedIndex = i;
                    numericPrice.Value = (decimal)(radioB.Checked ? sellPrice : buyPrice);
                    //换买卖方向时按另一方的价格重填一次
                    isAutoPrice = true;
                    return;
                }
                comboMarKet.SelectedIndex = (comboMarKet.SelectedIndex + 1) % comboMarKet.Items.Count;
            }
        }

        /// <summary>
        /// 保存本地数据并关闭窗体
        /// </summary>
        public void CloseMainForm()
        {
            writeXsd();
            Close();
        }
    }
}
