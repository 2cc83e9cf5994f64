using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 交易单窗体
    /// </summary>
    public class BillOrder : Form
    {
    }
}
