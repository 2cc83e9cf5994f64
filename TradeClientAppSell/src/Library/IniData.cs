/*
 * Eagerly created singleton of the user's order preferences; the fields are public and mutable, so
 * every caller of GetInstance reads and writes the same values.
 */
namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 用户的下单设置
    /// </summary>
    public class IniData
    {
        private static IniData instance = new IniData();

        public static IniData GetInstance()
        {
            return instance;
        }

        /// <summary>下单前是否弹出确认框</summary>
        public bool ShowDialog = true;
        /// <summary>委托失败时是否弹出提示框（否则显示在状态栏）</summary>
        public bool FailShowDialog;
        /// <summary>切换买卖方向时是否自动填入对方报价</summary>
        public bool AutoAddBSPQ;
        /// <summary>是否设置了双击竞价</summary>
        public bool SetDoubleClick;
        /// <summary>转让方式：1普通，2按时间（今日/历史），3指定价</summary>
        public int CloseMode = 1;
    }
}
