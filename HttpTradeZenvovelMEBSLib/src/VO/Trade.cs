/*
 * Request and reply objects for placing and withdrawing orders and for querying trades, trade
 * totals, orders, holdings and counterparties, as exchanged through XmlVO. Every value is kept in
 * a private string field, because XmlVO serializes private instance fields by name: the field name
 * becomes the XML element name and the string becomes its text. Public properties convert on the
 * way in and out, with setters formatting numbers (doubles in the invariant culture) and getters
 * parsing through Tools, which gives 0 for missing or unparsable text. A reply class creates its
 * result and list objects up front, because XmlVO.Read fills existing objects in place instead of
 * constructing them.
 */
using System.Collections.Generic;
using System.Globalization;
using ToolsLibrary.util;

namespace HttpTrade.Zenvovel.MEBS.VO
{
    /// <summary>
    /// 委托
    /// </summary>
    public class OrderReqVO
    {
        /// <summary>
        /// These field names are the XML element names on the wire, so renaming one changes the
        /// request the server receives. A property that was never set leaves its field null, and
        /// XmlVO writes it as an empty element rather than leaving it out.
        /// </summary>
        private string userID, customerID, buySell, commodityID, price, quantity, settleBasis, closeMode, timeFlag, lPrice, sessionID, billType;
        public string UserID { get { return userID; } set { userID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        /// <summary>
        /// Numeric properties round-trip through text. Setting BuySell to 1 stores "1"; if a reply
        /// brings " 2 " it reads back as 2, and a value such as "B" or an empty element reads back
        /// as 0, the same as a literal zero.
        /// </summary>
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        /// <summary>
        /// Doubles are written with the invariant culture so the decimal separator is always a dot.
        /// Setting 12.5 stores "12.5" whatever the machine's regional settings are, and
        /// Tools.StrToDouble parses it back with the same culture.
        /// </summary>
        public double Price { get { return Tools.StrToDouble(price); } set { price = value.ToString(CultureInfo.InvariantCulture); } }
        public long Quantity { get { return Tools.StrToLong(quantity); } set { quantity = value.ToString(); } }
        public short SettleBasis { get { return Tools.StrToShort(settleBasis); } set { settleBasis = value.ToString(); } }
        public short CloseMode { get { return Tools.StrToShort(closeMode); } set { closeMode = value.ToString(); } }
        public short TimeFlag { get { return Tools.StrToShort(timeFlag); } set { timeFlag = value.ToString(); } }
        public double LPrice { get { return Tools.StrToDouble(lPrice); } set { lPrice = value.ToString(CultureInfo.InvariantCulture); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
        public int BillType { get { return Tools.StrToInt(billType); } set { billType = value.ToString(); } }
    }
    /// <summary>
    /// There is no setter, so the result object exists from construction and XmlVO.Read fills it
    /// through the field. A reply whose root element has the wrong name never reaches this object,
    /// because HTTPCommunicate discards it.
    /// </summary>
    public class OrderRepVO
    {
        private CommonResult result = new CommonResult();
        public CommonResult Result { get { return result; } }
    }
    /// <summary>
    /// 撤单
    /// </summary>
    public class WithDrawOrderReqVO
    {
        /// <summary>
        /// OrderNo and SessionID are sent as the decimal text of their long values. Setting neither
        /// sends empty elements, which read back as 0.
        /// </summary>
        private string userID, orderNo, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long OrderNo { get { return Tools.StrToLong(orderNo); } set { orderNo = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    /// <summary>
    /// This has the same shape as OrderRepVO, so a withdrawal reply carries only the common result
    /// block under the element "result".
    /// </summary>
    public class WithDrawOrderRepVO
    {
        private CommonResult result = new CommonResult();
        public CommonResult Result { get { return result; } }
    }
    /// <summary>
    /// 成交查询
    /// </summary>
    public class TradeQueryReqVO
    {
        /// <summary>
        /// LastTradeID is sent as the decimal text of its long value. Left unset, it goes out as an
        /// empty element, and its getter returns 0.
        /// </summary>
        private string userID, marketID, lastTradeID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public long LastTradeID { get { return Tools.StrToLong(lastTradeID); } set { lastTradeID = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    /// <summary>
    /// Both members are created here because XmlVO.Read calls itself on the existing values of
    /// "result" and "resultList". Without an instance in place, those child elements would have
    /// nothing to be read into.
    /// </summary>
    public class TradeQueryRepVO
    {
        private QueryResult result = new QueryResult();
        private TradeQueryResultList resultList = new TradeQueryResultList();
        public QueryResult Result { get { return result; } }
        public TradeQueryResultList ResultList { get { return resultList; } }
    }
    /// <summary>
    /// The list is wrapped in its own class, so the XML nests as resultList, then tradeInfoList,
    /// then one element per trade. XmlVO writes each item under its type name, M_TradeInfo. On
    /// reading, item element names are ignored and every child becomes a new M_TradeInfo taken from
    /// the list's generic argument.
    /// </summary>
    public class TradeQueryResultList
    {
        /// <summary>
        /// Read only adds to this existing list, so it must be created here. Reading a second reply
        /// into the same object would append to the trades already in it.
        /// </summary>
        private List<M_TradeInfo> tradeInfoList = new List<M_TradeInfo>();
        public List<M_TradeInfo> TradeInfoList { get { return tradeInfoList; } }
    }
    /// <summary>
    /// 成交信息（字段顺序即缓存文件的写入顺序）
    /// </summary>
    public class M_TradeInfo
    {
        /// <summary>
        /// TradeTime is kept as text exactly as received and never parsed. The other numeric fields
        /// follow the same rules as the request classes, so a missing element reads as 0.
        /// </summary>
        private string tradeNO, orderNO, tradeTime, buySell, settleBasis, traderID, firmID, customerID, commodityID, tradePrice, tradeQuantity, transferPrice, transferPL, comm, sTradeNO, aTradeNO, tradeType;
        public long TradeNO { get { return Tools.StrToLong(tradeNO); } set { tradeNO = value.ToString(); } }
        public long OrderNO { get { return Tools.StrToLong(orderNO); } set { orderNO = value.ToString(); } }
        public string TradeTime { get { return tradeTime; } set { tradeTime = value; } }
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public short SettleBasis { get { return Tools.StrToShort(settleBasis); } set { settleBasis = value.ToString(); } }
        public string TraderID { get { return traderID; } set { traderID = value; } }
        public string FirmID { get { return firmID; } set { firmID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        /// <summary>
        /// TradePrice, TransferPrice, TransferPL and Comm all go through invariant-culture text. A
        /// server value like "3.25" reads as 3.25, while "3,25" fails to parse and reads as 0.
        /// </summary>
        public double TradePrice { get { return Tools.StrToDouble(tradePrice); } set { tradePrice = value.ToString(CultureInfo.InvariantCulture); } }
        public long TradeQuantity { get { return Tools.StrToLong(tradeQuantity); } set { tradeQuantity = value.ToString(); } }
        public double TransferPrice { get { return Tools.StrToDouble(transferPrice); } set { transferPrice = value.ToString(CultureInfo.InvariantCulture); } }
        public double TransferPL { get { return Tools.StrToDouble(transferPL); } set { transferPL = value.ToString(CultureInfo.InvariantCulture); } }
        public double Comm { get { return Tools.StrToDouble(comm); } set { comm = value.ToString(CultureInfo.InvariantCulture); } }
        public long STradeNO { get { return Tools.StrToLong(sTradeNO); } set { sTradeNO = value.ToString(); } }
        public long ATradeNO { get { return Tools.StrToLong(aTradeNO); } set { aTradeNO = value.ToString(); } }
        public short TradeType { get { return Tools.StrToShort(tradeType); } set { tradeType = value.ToString(); } }
    }
    /// <summary>
    /// 成交汇总查询
    /// </summary>
    public class TradeSumQueryReqVO
    {
        /// <summary>
        /// This carries only the user and the session, so the request has no filter and the reply
        /// lists totals for whatever the server returns.
        /// </summary>
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    /// <summary>
    /// This reply uses CommonResult rather than the QueryResult used by the trade query. Its list
    /// sits under "resultList" and is filled in place like the others.
    /// </summary>
    public class TradeSumQueryRepVO
    {
        private CommonResult result = new CommonResult();
        private TradeSumQueryResultList resultList = new TradeSumQueryResultList();
        public CommonResult Result { get { return result; } }
        public TradeSumQueryResultList ResultList { get { return resultList; } }
    }
    public class TradeSumQueryResultList
    {
        private List<M_TradeSumInfo> tradeSumInfoList = new List<M_TradeSumInfo>();
        public List<M_TradeSumInfo> TradeSumInfoList { get { return tradeSumInfoList; } }
    }
    public class M_TradeSumInfo
    {
        /// <summary>
        /// The quantities are longs, while the commission and average fields are doubles in
        /// invariant-culture text. A commodity with no buys would be expected to carry "0" in
        /// buyQty, and an absent element also reads as 0.
        /// </summary>
        private string commodityID, buyQty, buyComm, buyAvg, sellQty, sellComm, sellAvg;
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long BuyQty { get { return Tools.StrToLong(buyQty); } set { buyQty = value.ToString(); } }
        public double BuyComm { get { return Tools.StrToDouble(buyComm); } set { buyComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double BuyAvg { get { return Tools.StrToDouble(buyAvg); } set { buyAvg = value.ToString(CultureInfo.InvariantCulture); } }
        public long SellQty { get { return Tools.StrToLong(sellQty); } set { sellQty = value.ToString(); } }
        public double SellComm { get { return Tools.StrToDouble(sellComm); } set { sellComm = value.ToString(CultureInfo.InvariantCulture); } }
        public double SellAvg { get { return Tools.StrToDouble(sellAvg); } set { sellAvg = value.ToString(CultureInfo.InvariantCulture); } }
    }
    /// <summary>
    /// 委托查询
    /// </summary>
    public class WeekOrderQueryReqVO
    {
        /// <summary>
        /// All the numeric filters, including StartNum, RecordCount and UpdateTime, travel as
        /// decimal text. Any of them left unset is sent as an empty element, not as "0".
        /// </summary>
        private string userID, marketID, buySell, orderNO, commodityID, startNum, recordCount, sessionID, updateTime;
        public string UserID { get { return userID; } set { userID = value; } }
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public long OrderNO { get { return Tools.StrToLong(orderNO); } set { orderNO = value.ToString(); } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long StartNum { get { return Tools.StrToLong(startNum); } set { startNum = value.ToString(); } }
        public long RecordCount { get { return Tools.StrToLong(recordCount); } set { recordCount = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
        public long UpdateTime { get { return Tools.StrToLong(updateTime); } set { updateTime = value.ToString(); } }
    }
    public class WeekOrderQueryRepVO
    {
        /// <summary>
        /// The result uses WeekOrderQueryResult, which adds totalRecord and updateTime to the
        /// return code and message. Both objects are pre-built so XmlVO.Read can fill them.
        /// </summary>
        private WeekOrderQueryResult result = new WeekOrderQueryResult();
        private WeekOrderQueryResultList resultList = new WeekOrderQueryResultList();
        public WeekOrderQueryResult Result { get { return result; } }
        public WeekOrderQueryResultList ResultList { get { return resultList; } }
    }
    public class WeekOrderQueryResultList
    {
        private List<WeekOrderInfo> weekOrderList = new List<WeekOrderInfo>();
        public List<WeekOrderInfo> WeekOrderList { get { return weekOrderList; } }
    }
    /// <summary>
    /// RetCode parses to a long, so a missing or non-numeric code reads as 0. That makes it look
    /// the same as a literal "0" returned by the server.
    /// </summary>
    public class WeekOrderQueryResult
    {
        private string retCode, retMessage, totalRecord, updateTime;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public long TotalRecord { get { return Tools.StrToLong(totalRecord); } set { totalRecord = value.ToString(); } }
        public long UpdateTime { get { return Tools.StrToLong(updateTime); } set { updateTime = value.ToString(); } }
    }
    /// <summary>
    /// 委托信息（字段顺序即缓存文件的写入顺序）
    /// </summary>
    public class WeekOrderInfo
    {
        /// <summary>
        /// Time and WithDrawTime stay as raw strings. CBasis and BillTradeType are ints, unlike the
        /// short flags. Balance is a long, so an element "25" reads as 25 and an empty one as 0.
        /// </summary>
        private string orderNO, time, state, buySell, settleBasis, traderID, firmID, customerID, commodityID, orderPrice, orderQuantity, balance, lPrice, withDrawTime, cBasis, billTradeType;
        public long OrderNO { get { return Tools.StrToLong(orderNO); } set { orderNO = value.ToString(); } }
        public string Time { get { return time; } set { time = value; } }
        public short State { get { return Tools.StrToShort(state); } set { state = value.ToString(); } }
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public short SettleBasis { get { return Tools.StrToShort(settleBasis); } set { settleBasis = value.ToString(); } }
        public string TraderID { get { return traderID; } set { traderID = value; } }
        public string FirmID { get { return firmID; } set { firmID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public double OrderPrice { get { return Tools.StrToDouble(orderPrice); } set { orderPrice = value.ToString(CultureInfo.InvariantCulture); } }
        public long OrderQuantity { get { return Tools.StrToLong(orderQuantity); } set { orderQuantity = value.ToString(); } }
        public long Balance { get { return Tools.StrToLong(balance); } set { balance = value.ToString(); } }
        public double LPrice { get { return Tools.StrToDouble(lPrice); } set { lPrice = value.ToString(CultureInfo.InvariantCulture); } }
        public string WithDrawTime { get { return withDrawTime; } set { withDrawTime = value; } }
        public int CBasis { get { return Tools.StrToInt(cBasis); } set { cBasis = value.ToString(); } }
        public int BillTradeType { get { return Tools.StrToInt(billTradeType); } set { billTradeType = value.ToString(); } }
    }
    /// <summary>
    /// This class has no fields, so XmlVO would write it as an empty element and read nothing into
    /// it.
    /// </summary>
    public class M_OrderInfo
    {
    }
    /// <summary>
    /// 持仓明细查询
    /// </summary>
    public class HoldingDetailReqVO
    {
        /// <summary>
        /// This has the same fields as HoldingQueryReqVO. The two stay separate classes because
        /// HTTPCommunicate pairs each reply with its request by class name.
        /// </summary>
        private string userID, marketID, commodityID, startNum, recordCount, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long StartNum { get { return Tools.StrToLong(startNum); } set { startNum = value.ToString(); } }
        public long RecordCount { get { return Tools.StrToLong(recordCount); } set { recordCount = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    /// <summary>
    /// The reply class name must be the request name with "ReqVO" replaced by "RepVO". Otherwise
    /// HTTPCommunicate rejects the reply even if it parsed correctly.
    /// </summary>
    public class HoldingDetailRepVO
    {
        private QueryResult result = new QueryResult();
        private HoldingDetailResultList resultList = new HoldingDetailResultList();
        public QueryResult Result { get { return result; } }
        public HoldingDetailResultList ResultList { get { return resultList; } }
    }
    public class HoldingDetailResultList
    {
        private List<M_HoldingDetailInfo> holdingDetailInfoList = new List<M_HoldingDetailInfo>();
        public List<M_HoldingDetailInfo> HoldingDetailInfoList { get { return holdingDetailInfoList; } }
    }
    public class M_HoldingDetailInfo
    {
        /// <summary>
        /// The quantity fields amountOnOrder and gOQuantity are longs, while price and bail are
        /// doubles in invariant-culture text. buySell is a short flag that reads as 0 when absent.
        /// </summary>
        private string commodityID, customerID, buySell, amountOnOrder, price, gOQuantity, bail;
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public long AmountOnOrder { get { return Tools.StrToLong(amountOnOrder); } set { amountOnOrder = value.ToString(); } }
        public double Price { get { return Tools.StrToDouble(price); } set { price = value.ToString(CultureInfo.InvariantCulture); } }
        public long GOQuantity { get { return Tools.StrToLong(gOQuantity); } set { gOQuantity = value.ToString(); } }
        public double Bail { get { return Tools.StrToDouble(bail); } set { bail = value.ToString(CultureInfo.InvariantCulture); } }
    }
    /// <summary>
    /// 持仓查询
    /// </summary>
    public class HoldingQueryReqVO
    {
        /// <summary>
        /// These are the same filter fields as the holding-detail request, sent under the root
        /// element HoldingQueryReqVO.
        /// </summary>
        private string userID, marketID, commodityID, startNum, recordCount, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public string MarketID { get { return marketID; } set { marketID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public long StartNum { get { return Tools.StrToLong(startNum); } set { startNum = value.ToString(); } }
        public long RecordCount { get { return Tools.StrToLong(recordCount); } set { recordCount = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class HoldingQueryRepVO
    {
        /// <summary>
        /// Both members are created here because XmlVO.Read fills the existing result and list
        /// through their fields rather than assigning new ones.
        /// </summary>
        private QueryResult result = new QueryResult();
        private HoldingQueryResultList resultList = new HoldingQueryResultList();
        public QueryResult Result { get { return result; } }
        public HoldingQueryResultList ResultList { get { return resultList; } }
    }
    public class HoldingQueryResultList
    {
        private List<M_HoldingInfo> holdingInfoList = new List<M_HoldingInfo>();
        public List<M_HoldingInfo> HoldingInfoList { get { return holdingInfoList; } }
    }
    public class M_HoldingInfo
    {
        /// <summary>
        /// Holdings, virtual holdings and gOQuantity are longs, while averages, floatingLP, bail,
        /// newPriceLP, lPRadio and marketValue are doubles. Every field defaults to 0 when its
        /// element is missing or unparsable.
        /// </summary>
        private string commodityID, customerID, buyHolding, sellHolding, buyVHolding, sellVHolding, buyAverage, sellAverage, gOQuantity, floatingLP, bail, newPriceLP, lPRadio, marketValue;
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public long BuyHolding { get { return Tools.StrToLong(buyHolding); } set { buyHolding = value.ToString(); } }
        public long SellHolding { get { return Tools.StrToLong(sellHolding); } set { sellHolding = value.ToString(); } }
        public long BuyVHolding { get { return Tools.StrToLong(buyVHolding); } set { buyVHolding = value.ToString(); } }
        public long SellVHolding { get { return Tools.StrToLong(sellVHolding); } set { sellVHolding = value.ToString(); } }
        public double BuyAverage { get { return Tools.StrToDouble(buyAverage); } set { buyAverage = value.ToString(CultureInfo.InvariantCulture); } }
        public double SellAverage { get { return Tools.StrToDouble(sellAverage); } set { sellAverage = value.ToString(CultureInfo.InvariantCulture); } }
        public long GOQuantity { get { return Tools.StrToLong(gOQuantity); } set { gOQuantity = value.ToString(); } }
        public double FloatingLP { get { return Tools.StrToDouble(floatingLP); } set { floatingLP = value.ToString(CultureInfo.InvariantCulture); } }
        public double Bail { get { return Tools.StrToDouble(bail); } set { bail = value.ToString(CultureInfo.InvariantCulture); } }
        public double NewPriceLP { get { return Tools.StrToDouble(newPriceLP); } set { newPriceLP = value.ToString(CultureInfo.InvariantCulture); } }
        public double LPRadio { get { return Tools.StrToDouble(lPRadio); } set { lPRadio = value.ToString(CultureInfo.InvariantCulture); } }
        public double MarketValue { get { return Tools.StrToDouble(marketValue); } set { marketValue = value.ToString(CultureInfo.InvariantCulture); } }
    }
    /// <summary>
    /// 成交对手查询
    /// </summary>
    public class TradeOrderOpponentReqVO
    {
        /// <summary>
        /// TradeNO names the trade whose counterparty is asked for. It is sent as the decimal text
        /// of the long.
        /// </summary>
        private string userID, tradeNO, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long TradeNO { get { return Tools.StrToLong(tradeNO); } set { tradeNO = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class TradeOrderOpponentRepVO
    {
        /// <summary>
        /// Only a single result object is returned, with no list. Its element name "result" matches
        /// this field.
        /// </summary>
        private TradeOrderOpponentResult result = new TradeOrderOpponentResult();
        public TradeOrderOpponentResult Result { get { return result; } }
    }
    public class TradeOrderOpponentResult
    {
        /// <summary>
        /// OpponentID and OpponentName are plain strings, so a missing element leaves them null. An
        /// empty element sets them to an empty string.
        /// </summary>
        private string retCode, retMessage, opponentID, opponentName;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public string OpponentID { get { return opponentID; } set { opponentID = value; } }
        public string OpponentName { get { return opponentName; } set { opponentName = value; } }
    }
    /// <summary>
    /// 对手方查询
    /// </summary>
    public class OppInfoQueryReqVO
    {
        /// <summary>
        /// Price uses invariant-culture text, and Quantity and SessionID use decimal text, so
        /// setting Price to 7.5 and Quantity to 10 sends "7.5" and "10".
        /// </summary>
        private string userID, traderID, customerID, commodityID, buySell, sessionID, price, quantity;
        public string UserID { get { return userID; } set { userID = value; } }
        public string TraderID { get { return traderID; } set { traderID = value; } }
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public string CommodityID { get { return commodityID; } set { commodityID = value; } }
        public short BuySell { get { return Tools.StrToShort(buySell); } set { buySell = value.ToString(); } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
        public double Price { get { return Tools.StrToDouble(price); } set { price = value.ToString(CultureInfo.InvariantCulture); } }
        public long Quantity { get { return Tools.StrToLong(quantity); } set { quantity = value.ToString(); } }
    }
    public class OppInfoQueryRepVO
    {
        /// <summary>
        /// The result and the list are created up front, so XmlVO.Read can fill both from "result"
        /// and "resultList".
        /// </summary>
        private OppInfoQueryResult result = new OppInfoQueryResult();
        private OppInfoQueryResultList resultList = new OppInfoQueryResultList();
        public OppInfoQueryResult Result { get { return result; } }
        public OppInfoQueryResultList ResultList { get { return resultList; } }
    }
    public class OppInfoQueryResultList
    {
        private List<M_OppInfo> oppInfoList = new List<M_OppInfo>();
        public List<M_OppInfo> OppInfoList { get { return oppInfoList; } }
    }
    public class OppInfoQueryResult
    {
        /// <summary>
        /// The message text travels in an element named "message", not "retMessage" as in the other
        /// result classes, because element names come from the field names.
        /// </summary>
        private string retCode, message;
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string Message { get { return message; } set { message = value; } }
    }
    public class M_OppInfo
    {
        /// <summary>
        /// Type is a short and Qty a long, each parsed through Tools. Code stays as raw text.
        /// </summary>
        private string code, type, qty;
        public string Code { get { return code; } set { code = value; } }
        public short Type { get { return Tools.StrToShort(type); } set { type = value.ToString(); } }
        public long Qty { get { return Tools.StrToLong(qty); } set { qty = value.ToString(); } }
    }
}
