/*
 * Immutable text/value pair for list controls; both strings are set once in the constructor and
 * can't change afterwards.
 */
namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 下拉框的一项：显示的文字和对应的值（DisplayMember = "Display"，ValueMember = "Value"）
    /// </summary>
    public class AddValue
    {
        public AddValue(string display, string value)
        {
            Display = display;
            Value = value;
        }
        public string Display { get; private set; }
        public string Value { get; private set; }
    }
}
