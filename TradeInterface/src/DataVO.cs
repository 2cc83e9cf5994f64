/*
 * Defines the plain data objects passed to and from the trade library. Request objects carry
 * UserID plus query filters. Response objects all inherit ResponseVO's return code and message,
 * and row objects sit inside the response lists. There is no logic beyond property defaults. A
 * response that is never filled keeps RetCode -1 and the no-answer message, which callers treat as
 * failure. Most list properties have no initializer and can stay null, which is why DataProcess
 * substitutes empty lists. FirmInfoResponseVO.CDS and OppInfoQueryResponseVO.oppInfoList start as
 * empty lists instead.
 */
using System.Collections.Generic;

namespace TradeInterface.Zenvovel.DataVO
{
    /// <summary>
    /// 单据类型
    /// </summary>
    public enum BillType
    {
        ANY = -1
    }
    /// <summary>
    /// 单据交易类型
    /// </summary>
    public enum BillTradeType
    {
        NONE = 0
    }

    #region 请求对象
    public class GetNumRequestVO
    {
        public string UserID { get; set; }
    }
    /// <summary>
    /// Program fills only UserID and Password from configuration. RegisterWord and VersionInfo keep
    /// their default null.
    /// </summary>
    public class LogonRequestVO
    {
        public string UserID { get; set; }
        public string Password { get; set; }
        public string RegisterWord { get; set; }
        public string VersionInfo { get; set; }
    }
    public class ChgPwdRequestVO
    {
        public string UserID { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
    /// <summary>
    /// BuySell and SettleBasis are short codes of the same kind that OrderInfo and TradeInfo
    /// return. DataProcess turns those codes into text through Global's lookup arrays.
    /// </summary>
    public class OrderRequestVO
    {
        public string UserID { get; set; }
        public string CustomerID { get; set; }
        public short BuySell { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public double Price { get; set; }
        public long Quantity { get; set; }
        public short SettleBasis { get; set; }
        public short CloseMode { get; set; }
        public short TimeFlag { get; set; }
        public double LPrice { get; set; }
        public int BillType { get; set; }
    }
    /// <summary>
    /// The order is identified by the same long number that OrderInfo.OrderNO carries.
    /// </summary>
    public class WithDrawOrderRequestVO
    {
        public string UserID { get; set; }
        public long OrderNo { get; set; }
    }
    public class TradeQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
    }
    public class TradeSumQueryRequestVO
    {
        public string UserID { get; set; }
    }
    public class SysTimeQueryRequestVO
    {
        public string UserID { get; set; }
    }
    /// <summary>
    /// DataProcess passes the caller's object unchanged to AllOrderQuery, for both the cancel page
    /// and the unfilled-order page.
    /// </summary>
    public class OrderQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
        public short BuySell { get; set; }
        public long OrderNO { get; set; }
        public string CommodityID { get; set; }
        public long StartNum { get; set; }
        public long RecordCount { get; set; }
    }
    /// <summary>
    /// Sent through HoldPtByPrice by QueryHoldingDetailInfo, which does not change it.
    /// </summary>
    public class HoldingDetailRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public long StartNum { get; set; }
        public long RecordCount { get; set; }
    }
    /// <summary>
    /// The trade is identified by the same long number that TradeInfo.TradeNO carries.
    /// </summary>
    public class TradeOrderOpponentRequestVO
    {
        public string UserID { get; set; }
        public long TradeNO { get; set; }
    }
    /// <summary>
    /// CalculatLargestTradeNum builds one of these from Global.UserID and the commodity's ID, and
    /// sets no paging fields.
    /// </summary>
    public class HoldingQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public long StartNum { get; set; }
        public long RecordCount { get; set; }
    }
    /// <summary>
    /// Built by QueryGNCommodityInfo from Global.UserID and the caller's market and commodity.
    /// </summary>
    public class CommDataQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
    }
    /// <summary>
    /// Built by QueryCommodityInfo. CommodityID is passed as given, including null or empty.
    /// </summary>
    public class CommodityQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
    }
    public class MarketQueryRequestVO
    {
        public string UserID { get; set; }
        public string MarketID { get; set; }
    }
    public class OppInfoQueryRequestVO
    {
        public string UserID { get; set; }
        public string TradeID { get; set; }
        public string CustomerID { get; set; }
        public string CommodityID { get; set; }
        public short BuySell { get; set; }
        public double Price { get; set; }
        public long Quantity { get; set; }
    }
    #endregion

    #region 返回对象
    /// <summary>
    /// 返回结果，RetCode为0表示成功；服务器没有应答时（未填写）为失败
    /// </summary>
    public class ResponseVO
    {
        /// <summary>
        /// The -1 default makes every unfilled response nonzero. Program's logon check and
        /// QueryCommodityInfo's fallback both test RetCode != 0.
        /// </summary>
        public long RetCode { get; set; } = -1;
        /// <summary>
        /// This default text is what Program's logon failure box shows when the server sends
        /// nothing.
        /// </summary>
        public string RetMessage { get; set; } = "服务器没有应答！";
    }
    public class LogonResponseVO : ResponseVO
    {
        public string LastIP { get; set; }
        public short ChgPWD { get; set; }
        public string LastTime { get; set; }
        public string RandomKey { get; set; }
        public short EnabledFlag { get; set; }
        public string DialogTitle { get; set; }
        public string DialogMsg { get; set; }
        public string OpenUrl { get; set; }
        public string BtnOneMessage { get; set; }
        public string BtnTwoMessage { get; set; }
        public short BtnOneType { get; set; }
        public short BtnTwoType { get; set; }
    }
    /// <summary>
    /// CalculatLargestTradeNum divides RealFunds by the per-unit cost to get the largest opening
    /// quantity.
    /// </summary>
    public class FirmFundsResponseVO : ResponseVO
    {
        public double RealFunds { get; set; }
    }
    /// <summary>
    /// Returned as is by DataProcess.QueryFundsInfo for the logged-on user. CDS starts as an empty
    /// list, so it is never null unless it is reassigned.
    /// </summary>
    public class FirmInfoResponseVO : ResponseVO
    {
        public string FirmID { get; set; }
        public string FirmName { get; set; }
        public double InitFund { get; set; }
        public double YesterdayBail { get; set; }
        public double YesterdayFL { get; set; }
        public double CurrentBail { get; set; }
        public double CurrentFL { get; set; }
        public double OrderFrozenFund { get; set; }
        public double OtherFrozenFund { get; set; }
        public double RealFund { get; set; }
        public double Fee { get; set; }
        public double TransferPL { get; set; }
        public double SellAboutM { get; set; }
        public double GoodsFund { get; set; }
        public double IssueFund { get; set; }
        public double CurrentFund { get; set; }
        public double CommodityValue { get; set; }
        public double Comm { get; set; }
        public double RegWarHoseFee { get; set; }
        public double CollectionPL { get; set; }
        public List<Code> CDS { get; set; } = new List<Code>();
        public double CurrentRight { get; set; }
        public double InOutFund { get; set; }
        public double HoldingPL { get; set; }
        public double OtherChange { get; set; }
        public double ImpawnFund { get; set; }
        public short Status { get; set; }
        public long AMHolding { get; set; }
        public long CurMHolding { get; set; }
        public long CurrentOpen { get; set; }
        public double MinFund { get; set; }
        public double SFund { get; set; }
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
    }
    /// <summary>
    /// The trade rows come in TradeInfoList, which may be null.
    /// </summary>
    public class TradeQueryResponseVO : ResponseVO
    {
        public long TotalRecord { get; set; }
        public List<TradeInfo> TradeInfoList { get; set; }
    }
    public class TradeSumQueryResponseVO : ResponseVO
    {
        public List<TradeSumInfo> TradeSumInfoList { get; set; }
    }
    /// <summary>
    /// BroadcastList and TradeMessageList have no initializer and stay null unless they are filled.
    /// </summary>
    public class SysTimeQueryResponseVO : ResponseVO
    {
        public string CurrentTime { get; set; }
        public string CurrentDate { get; set; }
        public long MicroSecond { get; set; }
        public string TradeSite { get; set; }
        public List<Broadcast> BroadcastList { get; set; }
        public int NewTrade { get; set; }
        public long TradeTotal { get; set; }
        public List<TradeMessage> TradeMessageList { get; set; }
    }
    /// <summary>
    /// OrderInfoList may be null. Both order queries in DataProcess then treat it as empty and
    /// return tables with no rows.
    /// </summary>
    public class OrderQueryResponseVO : ResponseVO
    {
        public long TotalRecord { get; set; }
        public List<OrderInfo> OrderInfoList { get; set; }
    }
    /// <summary>
    /// A null HoldingDetailInfoList makes QueryHoldingDetailInfo return an empty HoldingDetail
    /// table.
    /// </summary>
    public class HoldingDetailResponseVO : ResponseVO
    {
        public long TotalRecord { get; set; }
        public List<HoldingDetailInfo> HoldingDetailInfoList { get; set; }
    }
    public class TradeOrderOpponentResponse : ResponseVO
    {
        public string OpponentID { get; set; }
        public string OpponentName { get; set; }
    }
    /// <summary>
    /// HoldingInfoList feeds both the Holding table and the transfer branch of
    /// CalculatLargestTradeNum, and both treat null as empty.
    /// </summary>
    public class HoldingQueryResponseVO : ResponseVO
    {
        public long TotalRecord { get; set; }
        public List<HoldingInfo> HoldingInfoList { get; set; }
    }
    /// <summary>
    /// When CommDataList is null or empty, QueryGNCommodityInfo returns a new CommData. Otherwise
    /// it uses only the first entry.
    /// </summary>
    public class CommDataQueryResponseVO : ResponseVO
    {
        public List<CommData> CommDataList { get; set; }
    }
    /// <summary>
    /// Every entry in CommodityInfoList is written into DataProcess's commodity caches, whatever
    /// RetCode says.
    /// </summary>
    public class CommodityQueryResponseVO : ResponseVO
    {
        public List<CommodityInfo> CommodityInfoList { get; set; }
    }
    public class MarketQueryResponseVO : ResponseVO
    {
        public List<MarkeInfo> MarkeInfoList { get; set; }
    }
    public class FirmbreedQueryResponseVO : ResponseVO
    {
        public List<FirmBreedInfo> FirmBreedInfoList { get; set; }
    }
    /// <summary>
    /// Returned unchanged by DataProcess.GetInvestorInfo.
    /// </summary>
    public class InvestorInfoResponseVO : ResponseVO
    {
        public string Account { get; set; }
        public string Bank { get; set; }
        public string IDNum { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
    }
    public class OppInfoQueryResponseVO : ResponseVO
    {
        /// <summary>
        /// The list starts empty, so it is never null unless it is reassigned.
        /// </summary>
        public List<OppInfo> oppInfoList { get; set; } = new List<OppInfo>();
    }
    #endregion

    #region 数据对象
    public class Code
    {
        public string CD { get; set; }
    }
    /// <summary>
    /// The Trade table takes CustomerID as TransactionsCode and TransferPL as Liqpl. TradeQuantity
    /// is a long, but it is stored in an int column.
    /// </summary>
    public class TradeInfo
    {
        public long TradeNO { get; set; }
        public long OrderNO { get; set; }
        public string TradeTime { get; set; }
        public short BuySell { get; set; }
        public short SettleBasis { get; set; }
        public string TraderID { get; set; }
        public string FirmID { get; set; }
        public string CustomerID { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public double TradePrice { get; set; }
        public long TradeQuantity { get; set; }
        public double TransferPrice { get; set; }
        public double TransferPL { get; set; }
        public double Comm { get; set; }
        public long STradeNO { get; set; }
        public long ATradeNO { get; set; }
        public short TradeType { get; set; }
    }
    /// <summary>
    /// Copied field for field into a TradeSum row, with the name looked up from the commodity
    /// cache.
    /// </summary>
    public class TradeSumInfo
    {
        public string CommodityID { get; set; }
        public long BuyQty { get; set; }
        public double BuyComm { get; set; }
        public double BuyAvg { get; set; }
        public long SellQty { get; set; }
        public double SellComm { get; set; }
        public double SellAvg { get; set; }
    }
    public class Broadcast
    {
        public string content { get; set; }
    }
    public class TradeMessage
    {
        public long OrderNO { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public long TradeQuatity { get; set; }
    }
    /// <summary>
    /// State indexes StateStrArr, where 1 to 5 have text. Balance is the untraded remainder, so the
    /// traded amount is OrderQuantity minus Balance, and any positive result puts the order in the
    /// TradeOrder table.
    /// </summary>
    public class OrderInfo
    {
        public long OrderNO { get; set; }
        public string Time { get; set; }
        public short State { get; set; }
        public short BuySell { get; set; }
        public short SettleBasis { get; set; }
        public string TraderID { get; set; }
        public string FirmID { get; set; }
        public string CustomerID { get; set; }
        public int CBasis { get; set; }
        public int BillTradeType { get; set; }
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public double OrderPrice { get; set; }
        public long OrderQuantity { get; set; }
        public long Balance { get; set; }
        public double LPrice { get; set; }
        public string WithDrawTime { get; set; }
    }
    /// <summary>
    /// It carries no MarketID, so the detail table takes the market from the cache that
    /// QueryCommodityInfo filled.
    /// </summary>
    public class HoldingDetailInfo
    {
        public string CommodityID { get; set; }
        public string CustomerID { get; set; }
        public short BuySell { get; set; }
        public long AmountOnOrder { get; set; }
        public double Price { get; set; }
        public long GOQuantity { get; set; }
        public double Bail { get; set; }
    }
    /// <summary>
    /// BuyVHolding and SellVHolding are the amounts summed for transfer in CalculatLargestTradeNum.
    /// LPRadio is shown as a percent string.
    /// </summary>
    public class HoldingInfo
    {
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public string CustomerID { get; set; }
        public long BuyHolding { get; set; }
        public long SellHolding { get; set; }
        public long BuyVHolding { get; set; }
        public long SellVHolding { get; set; }
        public double BuyAverage { get; set; }
        public double SellAverage { get; set; }
        public long GOQuantity { get; set; }
        public double FloatingLP { get; set; }
        public double Bail { get; set; }
        public double NewPriceLP { get; set; }
        public double LPRadio { get; set; }
        public double MarketValue { get; set; }
    }
    /// <summary>
    /// When no quote is returned, callers get a new instance with every price and volume at zero.
    /// </summary>
    public class CommData
    {
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public string CommodityName { get; set; }
        public string DeliveryDate { get; set; }
        public double PrevClear { get; set; }
        public double Bid { get; set; }
        public long BidVol { get; set; }
        public double Offer { get; set; }
        public long OfferVol { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Last { get; set; }
        public double Avg { get; set; }
        public double Change { get; set; }
        public long VolToday { get; set; }
        public long TTOpen { get; set; }
        public double BPrice1 { get; set; }
        public double BPrice2 { get; set; }
        public double BPrice3 { get; set; }
        public double BPrice4 { get; set; }
        public double BPrice5 { get; set; }
        public double SPrice1 { get; set; }
        public double SPrice2 { get; set; }
        public double SPrice3 { get; set; }
        public double SPrice4 { get; set; }
        public double SPrice5 { get; set; }
        public long BValue1 { get; set; }
        public long BValue2 { get; set; }
        public long BValue3 { get; set; }
        public long BValue4 { get; set; }
        public long BValue5 { get; set; }
        public long SValue1 { get; set; }
        public long SValue2 { get; set; }
        public long SValue3 { get; set; }
        public long SValue4 { get; set; }
        public long SValue5 { get; set; }
        public long Count { get; set; }
    }
    /// <summary>
    /// MarginType and CommType of 1 make BMargin/SMargin and BOpenComm/SOpenComm rates on p times
    /// CtrtSize; any other value makes them flat amounts. MinQty is the lot that the largest
    /// quantity is rounded down to.
    /// </summary>
    public class CommodityInfo
    {
        public string MarketID { get; set; }
        public string CommodityID { get; set; }
        public string CommodityName { get; set; }
        public string DeliveryDate { get; set; }
        public short Status { get; set; }
        public double CtrtSize { get; set; }
        public double Spread { get; set; }
        public double SpreadUp { get; set; }
        public double SpreadDown { get; set; }
        public short MarginType { get; set; }
        public double BMargin { get; set; }
        public double SMargin { get; set; }
        public double BMargin_g { get; set; }
        public double SMargin_g { get; set; }
        public double PrevClear { get; set; }
        public short CommType { get; set; }
        public double BOpenComm { get; set; }
        public double SOpenComm { get; set; }
        public double BTHHComm { get; set; }
        public double STHHComm { get; set; }
        public double BTTHComm { get; set; }
        public double STTHComm { get; set; }
        public double BFTComm { get; set; }
        public double SFTComm { get; set; }
        public short DeliveryCommType { get; set; }
        public double DeliveryBComm { get; set; }
        public double DeliverySComm { get; set; }
        public string VarietyID { get; set; }
        public short TradeMode { get; set; }
        public int MinQty { get; set; }
    }
    /// <summary>
    /// Returned in MarketQueryResponseVO.MarkeInfoList; the property keeps the same spelling.
    /// </summary>
    public class MarkeInfo
    {
        public string MarketID { get; set; }
        public string MarketName { get; set; }
        public short Status { get; set; }
        public string FirmID { get; set; }
        public short MarginType { get; set; }
        public string ShortName { get; set; }
    }
    /// <summary>
    /// Holds a VarietyID, the same field name that CommodityInfo carries.
    /// </summary>
    public class FirmBreedInfo
    {
        public string VarietyID { get; set; }
    }
    /// <summary>
    /// Returned in OppInfoQueryResponseVO.oppInfoList.
    /// </summary>
    public class OppInfo
    {
        public string Code { get; set; }
        public short Type { get; set; }
        public long Qty { get; set; }
    }
    #endregion
}
