using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 下单窗体
    /// </summary>
    public class FormOrder : Form
    {
    }
}
