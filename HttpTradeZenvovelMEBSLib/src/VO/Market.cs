/*
 * Value objects for the market-side calls: a polling request for server time, broadcasts and new
 * trades, and queries for quotes, commodity parameters and markets. Each field is stored as the
 * text exchanged with the server. Typed getters parse it through Tools.StrTo* on every read, and
 * double setters write InvariantCulture text. Responses either embed their own result type with
 * extra fields or pair a CommonResult with a list wrapper. Every nested object and list is built
 * at construction and exposed read-only, so rows are appended in place and the containers are
 * never null.
 */
using System.Collections.Generic;
using System.Globalization;
using ToolsLibrary.util;

namespace HttpTrade.Zenvovel.MEBS.VO
{
    /// <summary>
    /// 系统时间查询
    /// </summary>
    public class SysTimeQueryReqVO
    {
        /// <summary>
        /// The polling request adds LastID and TradeCount (long) and CurLogon (short) to the
        /// session pair. It also carries an EncryptCode text like the logon request.
        /// </summary>
        private string userID, lastID, tradeCount, curLogon, sessionID, encryptCode;
        public string UserID { get { return userID; } set { userID = value; } }
        /// <summary>
        /// LastID is a long here and in SysTimeQueryResult, so a value read from one response can
        /// be assigned straight into the next request without conversion.
        /// </summary>
        public long LastID { get { return Tools.StrToLong(lastID); } set { lastID = value.ToString(); } }
        public long TradeCount { get { return Tools.StrToLong(tradeCount); } set { tradeCount = value.ToString(); } }
        /// <summary>
        /// CurLogon is parsed with Tools.StrToShort, so its text has to fit a short when read.
        /// </summary>
        public short CurLogon { get { return Tools.StrToShort(curLogon); } set { curLogon = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
        public string EncryptCode { get { return encryptCode; } set { encryptCode = value; } }
    }
    public class SysTimeQueryRepVO
    {
        /// <summary>
        /// The result object is built with the response and has no setter.
        /// </summary>
        private SysTimeQueryResult result = new SysTimeQueryResult();
        public SysTimeQueryResult Result { get { return result; } }
    }
    public class SysTimeQueryResult
    {
        /// <summary>
        /// Time, date, trade site and trading day stay text. The return code, MicroSecond, LastID
        /// and TradeTotal are read as long, and Number and NewTrade as int.
        /// </summary>
        private string retCode, retMessage, currentTime, currentDate, microSecond, tradeSite, number, lastID, newTrade, tradeTotal, tradeDay;
        private BroadcastList broadcastList = new BroadcastList();
        private TradeMessageList tradeMessageList = new TradeMessageList();
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public string CurrentTime { get { return currentTime; } set { currentTime = value; } }
        public string CurrentDate { get { return currentDate; } set { currentDate = value; } }
        /// <summary>
        /// MicroSecond is parsed to long, separately from the CurrentTime and CurrentDate text.
        /// </summary>
        public long MicroSecond { get { return Tools.StrToLong(microSecond); } set { microSecond = value.ToString(); } }
        public string TradeSite { get { return tradeSite; } set { tradeSite = value; } }
        /// <summary>
        /// Number is parsed to int exactly like GetNumResult.Number, so it has the parameter type
        /// EncryptInterface.Encrpt takes.
        /// </summary>
        public int Number { get { return Tools.StrToInt(number); } set { number = value.ToString(); } }
        public long LastID { get { return Tools.StrToLong(lastID); } set { lastID = value.ToString(); } }
        /// <summary>
        /// Broadcasts and trade messages live in lists created with the result; parsing code
        /// appends to BroadcastList.M_Broadcast and TradeMessageList.M_TradeMessage.
        /// </summary>
        public BroadcastList BroadcastList { get { return broadcastList; } }
        /// <summary>
        /// NewTrade is an int while TradeTotal is a long, so the two are parsed by different Tools
        /// converters.
        /// </summary>
        public int NewTrade { get { return Tools.StrToInt(newTrade); } set { newTrade = value.ToString(); } }
        public long TradeTotal { get { return Tools.StrToLong(tradeTotal); } set { tradeTotal = value.ToString(); } }
        public TradeMessageList TradeMessageList { get { return tradeMessageList; } }
        public string TradeDay { get { return tradeDay; } set { tradeDay = value; } }
    }
    public class BroadcastList
    {
        /// <summary>
        /// Starts empty. Each M_Broadcast holds one text BCContent passed through unchanged.
        /// </summary>
        private List<M_Broadcast> m_Broadcast = new List<M_Broadcast>();
        public List<M_Broadcast> M_Broadcast { get { return m_Broadcast; } }
    }
    public class M_Broadcast
    {
        private string bCContent;
        public string BCContent { get { return bCContent; } set { bCContent = value; } }
    }
    public class TradeMessageList
    {
        /// <summary>
        /// Starts empty and receives one M_TradeMessage per trade reported in the poll result.
        /// </summary>
        private List<M_TradeMessage> m_TradeMessage = new List<M_TradeMessage>();
        public List<M_TradeMessage> M_TradeMessage { get { return m_TradeMessage; } }
    }
    public class M_TradeMessage
    {
        /// <summary>
        /// The order number and traded quantity are parsed to long, and the commodity identifier
        /// stays text.
        /// </summary>
        private string orderNO, commodityID, tradeQuatity;
        public long OrderNO { get { return Tools.StrToLong(orderNO); } set { orderNO = value.ToString(); } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long TradeQuatity { get { return Tools.StrToLong(tradeQuatity); } set { tradeQuatity = value.ToString(); } }
    }
    /// <summary>
    /// 行情查询
    /// </summary>
    public class CommDataQueryReqVO
    {
        /// <summary>
        /// A quote query names one commodity by text identifier alongside the session pair.
        /// </summary>
        private string userID, commodityID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class CommDataQueryRepVO
    {
        /// <summary>
        /// Status plus an eagerly built list of M_CommData quote rows.
        /// </summary>
        private CommonResult result = new CommonResult();
        private CommDataQueryResultList resultList = new CommDataQueryResultList();
        public CommonResult Result { get { return result; } }
        public CommDataQueryResultList ResultList { get { return resultList; } }
    }
    public class CommDataQueryResultList
    {
        private List<M_CommData> commDataList = new List<M_CommData>();
        public List<M_CommData> CommDataList { get { return commDataList; } }
    }
    public class M_CommData
    {
        /// <summary>
        /// A quote row. Prices (PrevClear through Change, and BPrice1-5 and SPrice1-5) are doubles
        /// written with InvariantCulture. Volumes and counts (BidVol, OfferVol, VolToday, TTOpen,
        /// BValue1-5, SValue1-5, Count) are longs. Identifiers, name and delivery date stay text.
        /// </summary>
        private string commodityID, commodityName, deliveryDate, prevClear, bid, bidVol, offer, offerVol, high, low, last, avg, change, volToday, tTOpen, bPrice1, bPrice2, bPrice3, bPrice4, bPrice5, sPrice1, sPrice2, sPrice3, sPrice4, sPrice5, bValue1, bValue2, bValue3, bValue4, bValue5, sValue1, sValue2, sValue3, sValue4, sValue5, count;
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public string CommodityName { get { return commodityName; } set { commodityName = value; } }
        public string DeliveryDate { get { return deliveryDate; } set { deliveryDate = value; } }
        /// <summary>
        /// Example: PrevClear = 2350.5 is stored as "2350.5" whatever the current culture, and
        /// reading it back parses that text through Tools.StrToDouble.
        /// </summary>
        public double PrevClear { get { return Tools.StrToDouble(prevClear); } set { prevClear = value.ToString(CultureInfo.InvariantCulture); } }
        public double Bid { get { return Tools.StrToDouble(bid); } set { bid = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// Each price has its volume beside it: Bid with BidVol and Offer with OfferVol. The
        /// volumes are whole numbers and use plain ToString().
        /// </summary>
        public long BidVol { get { return Tools.StrToLong(bidVol); } set { bidVol = value.ToString(); } }
        public double Offer { get { return Tools.StrToDouble(offer); } set { offer = value.ToString(CultureInfo.InvariantCulture); } }
        public long OfferVol { get { return Tools.StrToLong(offerVol); } set { offerVol = value.ToString(); } }
        public double High { get { return Tools.StrToDouble(high); } set { high = value.ToString(CultureInfo.InvariantCulture); } }
        public double Low { get { return Tools.StrToDouble(low); } set { low = value.ToString(CultureInfo.InvariantCulture); } }
        public double Last { get { return Tools.StrToDouble(last); } set { last = value.ToString(CultureInfo.InvariantCulture); } }
        public double Avg { get { return Tools.StrToDouble(avg); } set { avg = value.ToString(CultureInfo.InvariantCulture); } }
        public double Change { get { return Tools.StrToDouble(change); } set { change = value.ToString(CultureInfo.InvariantCulture); } }
        public long VolToday { get { return Tools.StrToLong(volToday); } set { volToday = value.ToString(); } }
        public long TTOpen { get { return Tools.StrToLong(tTOpen); } set { tTOpen = value.ToString(); } }
        /// <summary>
        /// BPrice1 to BPrice5 pair by number with BValue1 to BValue5, and SPrice1 to SPrice5 with
        /// SValue1 to SValue5. Reading level 3 of one side therefore means taking BPrice3 with
        /// BValue3 (or SPrice3 with SValue3).
        /// </summary>
        public double BPrice1 { get { return Tools.StrToDouble(bPrice1); } set { bPrice1 = value.ToString(CultureInfo.InvariantCulture); } }
        public double BPrice2 { get { return Tools.StrToDouble(bPrice2); } set { bPrice2 = value.ToString(CultureInfo.InvariantCulture); } }
        public double BPrice3 { get { return Tools.StrToDouble(bPrice3); } set { bPrice3 = value.ToString(CultureInfo.InvariantCulture); } }
        public double BPrice4 { get { return Tools.StrToDouble(bPrice4); } set { bPrice4 = value.ToString(CultureInfo.InvariantCulture); } }
        public double BPrice5 { get { return Tools.StrToDouble(bPrice5); } set { bPrice5 = value.ToString(CultureInfo.InvariantCulture); } }
        public double SPrice1 { get { return Tools.StrToDouble(sPrice1); } set { sPrice1 = value.ToString(CultureInfo.InvariantCulture); } }
        public double SPrice2 { get { return Tools.StrToDouble(sPrice2); } set { sPrice2 = value.ToString(CultureInfo.InvariantCulture); } }
        public double SPrice3 { get { return Tools.StrToDouble(sPrice3); } set { sPrice3 = value.ToString(CultureInfo.InvariantCulture); } }
        public double SPrice4 { get { return Tools.StrToDouble(sPrice4); } set { sPrice4 = value.ToString(CultureInfo.InvariantCulture); } }
        public double SPrice5 { get { return Tools.StrToDouble(sPrice5); } set { sPrice5 = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// The BValue and SValue entries are longs, unlike the double prices they pair with.
        /// </summary>
        public long BValue1 { get { return Tools.StrToLong(bValue1); } set { bValue1 = value.ToString(); } }
        public long BValue2 { get { return Tools.StrToLong(bValue2); } set { bValue2 = value.ToString(); } }
        public long BValue3 { get { return Tools.StrToLong(bValue3); } set { bValue3 = value.ToString(); } }
        public long BValue4 { get { return Tools.StrToLong(bValue4); } set { bValue4 = value.ToString(); } }
        public long BValue5 { get { return Tools.StrToLong(bValue5); } set { bValue5 = value.ToString(); } }
        public long SValue1 { get { return Tools.StrToLong(sValue1); } set { sValue1 = value.ToString(); } }
        public long SValue2 { get { return Tools.StrToLong(sValue2); } set { sValue2 = value.ToString(); } }
        public long SValue3 { get { return Tools.StrToLong(sValue3); } set { sValue3 = value.ToString(); } }
        public long SValue4 { get { return Tools.StrToLong(sValue4); } set { sValue4 = value.ToString(); } }
        public long SValue5 { get { return Tools.StrToLong(sValue5); } set { sValue5 = value.ToString(); } }
        /// <summary>
        /// Count is parsed to long like the other volumes.
        /// </summary>
        public long Count { get { return Tools.StrToLong(count); } set { count = value.ToString(); } }
    }
    /// <summary>
    /// 商品查询
    /// </summary>
    public class CommodityQueryReqVO
    {
        /// <summary>
        /// A commodity query has the same fields as the quote query: session pair plus a text
        /// commodity identifier.
        /// </summary>
        private string userID, commodityID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class CommodityQueryRepVO
    {
        /// <summary>
        /// Status plus an eagerly built list of M_CommodityInfo rows.
        /// </summary>
        private CommonResult result = new CommonResult();
        private CommodityQueryResultList resultList = new CommodityQueryResultList();
        public CommonResult Result { get { return result; } }
        public CommodityQueryResultList ResultList { get { return resultList; } }
    }
    public class CommodityQueryResultList
    {
        private List<M_CommodityInfo> commodityList = new List<M_CommodityInfo>();
        public List<M_CommodityInfo> CommodityList { get { return commodityList; } }
    }
    public class M_CommodityInfo
    {
        /// <summary>
        /// Commodity parameters. The type codes Status, MarginType, CommType, DeliveryCommType and
        /// TradeMode are shorts, MinQty is an int, and the sizes, spreads, margins and fees are
        /// InvariantCulture doubles. MarketID, CommodityID, names, dates and VarietyID stay text.
        /// </summary>
        private string marketID, commodityID, commodityName, deliveryDate, status, ctrtSize, spread, spreadUp, spreadDown, marginType, bMargin, sMargin, bMargin_g, sMargin_g, prevClear, commType, bOpenComm, sOpenComm, bTHHComm, sTHHComm, bTTHComm, sTTHComm, bFTComm, sFTComm, deliveryCommType, deliveryBComm, deliverySComm, varietyID, tradeMode, minQty;
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public string CommodityName { get { return commodityName; } set { commodityName = value; } }
        public string DeliveryDate { get { return deliveryDate; } set { deliveryDate = value; } }
        public short Status { get { return Tools.StrToShort(status); } set { status = value.ToString(); } }
        /// <summary>
        /// Contract size and the three spread values are doubles, so each set value is stored with
        /// a '.' decimal point.
        /// </summary>
        public double CtrtSize { get { return Tools.StrToDouble(ctrtSize); } set { ctrtSize = value.ToString(CultureInfo.InvariantCulture); } }
        public double Spread { get { return Tools.StrToDouble(spread); } set { spread = value.ToString(CultureInfo.InvariantCulture); } }
        public double SpreadUp { get { return Tools.StrToDouble(spreadUp); } set { spreadUp = value.ToString(CultureInfo.InvariantCulture); } }
        public double SpreadDown { get { return Tools.StrToDouble(spreadDown); } set { spreadDown = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// MarginType is a short read separately from the four margin doubles that follow it, which
        /// all use the same InvariantCulture setter.
        /// </summary>
        public short MarginType { get { return Tools.StrToShort(marginType); } set { marginType = value.ToString(); } }
        public double BMargin { get { return Tools.StrToDouble(bMargin); } set { bMargin = value.ToString(CultureInfo.InvariantCulture); } }
        public double SMargin { get { return Tools.StrToDouble(sMargin); } set { sMargin = value.ToString(CultureInfo.InvariantCulture); } }
        public double BMargin_g { get { return Tools.StrToDouble(bMargin_g); } set { bMargin_g = value.ToString(CultureInfo.InvariantCulture); } }
        public double SMargin_g { get { return Tools.StrToDouble(sMargin_g); } set { sMargin_g = value.ToString(CultureInfo.InvariantCulture); } }
        public double PrevClear { get { return Tools.StrToDouble(prevClear); } set { prevClear = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// CommType is a short, and the eight buy and sell fee figures after it are doubles.
        /// </summary>
        public short CommType { get { return Tools.StrToShort(commType); } set { commType = value.ToString(); } }
        public double BOpenComm { get { return Tools.StrToDouble(bOpenComm); } set { bOpenComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double SOpenComm { get { return Tools.StrToDouble(sOpenComm); } set { sOpenComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double BTHHComm { get { return Tools.StrToDouble(bTHHComm); } set { bTHHComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double STHHComm { get { return Tools.StrToDouble(sTHHComm); } set { sTHHComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double BTTHComm { get { return Tools.StrToDouble(bTTHComm); } set { bTTHComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double STTHComm { get { return Tools.StrToDouble(sTTHComm); } set { sTTHComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double BFTComm { get { return Tools.StrToDouble(bFTComm); } set { bFTComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double SFTComm { get { return Tools.StrToDouble(sFTComm); } set { sFTComm = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// DeliveryCommType follows the same short-plus-doubles layout as CommType for the two
        /// delivery fees.
        /// </summary>
        public short DeliveryCommType { get { return Tools.StrToShort(deliveryCommType); } set { deliveryCommType = value.ToString(); } }
        public double DeliveryBComm { get { return Tools.StrToDouble(deliveryBComm); } set { deliveryBComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double DeliverySComm { get { return Tools.StrToDouble(deliverySComm); } set { deliverySComm = value.ToString(CultureInfo.InvariantCulture); } }
        public string VarietyID { get { return varietyID; } set { varietyID = value; } }
        public short TradeMode { get { return Tools.StrToShort(tradeMode); } set { tradeMode = value.ToString(); } }
        /// <summary>
        /// MinQty is parsed with Tools.StrToInt, the only int field in this row.
        /// </summary>
        public int MinQty { get { return Tools.StrToInt(minQty); } set { minQty = value.ToString(); } }
    }
    /// <summary>
    /// 市场查询
    /// </summary>
    public class MarketQueryReqVO
    {
        /// <summary>
        /// A market query names one market by text identifier alongside the session pair.
        /// </summary>
        private string userID, marketID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class MarketQueryRepVO
    {
        /// <summary>
        /// Status plus an eagerly built list of M_MarkeInfo rows.
        /// </summary>
        private CommonResult result = new CommonResult();
        private MarketQueryResultList resultList = new MarketQueryResultList();
        public CommonResult Result { get { return result; } }
        public MarketQueryResultList ResultList { get { return resultList; } }
    }
    public class MarketQueryResultList
    {
        private List<M_MarkeInfo> markeInfoList = new List<M_MarkeInfo>();
        public List<M_MarkeInfo> MarkeInfoList { get { return markeInfoList; } }
    }
    public class M_MarkeInfo
    {
        /// <summary>
        /// Status and MarginType are parsed to short; the identifiers and names pass through as
        /// text.
        /// </summary>
        private string marketID, marketName, status, firmID, marginType, shortName;
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public string MarketName { get { return marketName; } set { marketName = value; } }
        public short Status { get { return Tools.StrToShort(status); } set { status = value.ToString(); } }
        public string FirmID { get { return firmID; } set { firmID = value; } }
        public short MarginType { get { return Tools.StrToShort(marginType); } set { marginType = value.ToString(); } }
        public string ShortName { get { return shortName; } set { shortName = value; } }
    }
    /// <summary>
    /// 市场代码与商品代码
    /// </summary>
    public class MarketAndeComm
    {
        /// <summary>
        /// Unlike the other classes here, these are public fields with no conversion. Both start as
        /// string.Empty rather than null, so they hold an empty string until assigned.
        /// </summary>
        public string marketID = string.Empty;
        public string commodityID = string.Empty;
    }
}
