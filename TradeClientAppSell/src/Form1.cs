using System.Windows.Forms;

namespace TradeClientAppSell
{
    /// <summary>
    /// 插件用它取得所在屏幕的工作区大小
    /// </summary>
    public class Form1 : Form
    {
    }
}
