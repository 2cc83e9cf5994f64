using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 条件（一键）委托窗体
    /// </summary>
    public class ConditionOrder : Form
    {
    }
}
