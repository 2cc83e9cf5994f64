/*
 * Property bag for one trade and its counterparty made only of auto-properties; BuySell is a
 * string, and nothing is validated or derived.
 */
namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 一笔成交及其对手方，供成交详细信息窗体显示
    /// </summary>
    public class TradeOpp
    {
        public long TradeNO { get; set; }
        public string CommdityID { get; set; }
        public string CommdityName { get; set; }
        public string BuySell { get; set; }
        public double TradePrice { get; set; }
        public long Number { get; set; }
        public double TransferPrice { get; set; }
        public double TransferPL { get; set; }
        public double Fee { get; set; }
        public string Time { get; set; }
        public string OpponentID { get; set; }
        public string OpponentName { get; set; }
    }
}
