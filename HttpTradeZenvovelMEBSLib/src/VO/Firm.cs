/*
 * Request and response value objects for a trading firm's funds, firm details, traded varieties
 * and investor details. Every field is kept as the raw text exchanged with the server, and the
 * public properties expose typed values. Getters parse through Tools.StrTo* on each read, and
 * double setters format with InvariantCulture so the decimal point never depends on the machine's
 * culture. Each request pairs a UserID with a numeric SessionID. Each response builds its result
 * object and row container at construction and exposes them without setters, so whatever fills a
 * response adds rows to the existing lists.
 */
using System.Collections.Generic;
using System.Globalization;
using ToolsLibrary.util;

namespace HttpTrade.Zenvovel.MEBS.VO
{
    /// <summary>
    /// 交易商资金
    /// </summary>
    public class FirmFundsReqVO
    {
        /// <summary>
        /// Both identifiers are stored as text, so the stored string is what travels while callers
        /// work with a long.
        /// </summary>
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        /// <summary>
        /// Example: setting SessionID = 123456789 stores "123456789", and each later read parses
        /// that text again through Tools.StrToLong. What an unset or malformed value reads as
        /// depends on Tools.StrToLong.
        /// </summary>
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    /// <summary>
    /// Result and ResultList are created together with the response and have no setters. A reader
    /// never meets a null container, and rows must be added to the existing list rather than
    /// swapped in.
    /// </summary>
    public class FirmFundsRepVO
    {
        private CommonResult result = new CommonResult();
        private FirmFundsResultList resultList = new FirmFundsResultList();
        public CommonResult Result { get { return result; } }
        public FirmFundsResultList ResultList { get { return resultList; } }
    }
    public class FirmFundsResultList
    {
        /// <summary>
        /// The list starts empty and holds FirmFunds rows; the property hands out this same list
        /// instance on every read.
        /// </summary>
        private List<FirmFunds> firmInfoList = new List<FirmFunds>();
        public List<FirmFunds> FirmInfoList { get { return firmInfoList; } }
    }
    public class FirmFunds
    {
        private string realFunds;
        /// <summary>
        /// The setter writes InvariantCulture text, so 1234.5 is stored as "1234.5" even under a
        /// culture whose default formatting would give "1234,5". The getter turns it back into a
        /// double through Tools.StrToDouble.
        /// </summary>
        public double RealFunds { get { return Tools.StrToDouble(realFunds); } set { realFunds = value.ToString(CultureInfo.InvariantCulture); } }
    }
    /// <summary>
    /// 交易商信息
    /// </summary>
    public class FirmInfoReqVO
    {
        /// <summary>
        /// Same UserID and SessionID pair as the funds request, with the same string storage and
        /// long conversion.
        /// </summary>
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class FirmInfoRepVO
    {
        /// <summary>
        /// Same shape as FirmFundsRepVO: a CommonResult for the status and an eagerly built list
        /// wrapper for the rows.
        /// </summary>
        private CommonResult result = new CommonResult();
        private FirmInfoResultList resultList = new FirmInfoResultList();
        public CommonResult Result { get { return result; } }
        public FirmInfoResultList ResultList { get { return resultList; } }
    }
    public class FirmInfoResultList
    {
        private List<FirmInfo> firmInfoList = new List<FirmInfo>();
        public List<FirmInfo> FirmInfoList { get { return firmInfoList; } }
    }
    public class FirmInfo
    {
        /// <summary>
        /// All of a firm's figures are kept as received text. Each typed property converts on every
        /// access and caches nothing, so repeated reads in a loop parse repeatedly.
        /// </summary>
        private string firmID, firmName, initFund, yesterdayBail, yesterdayFL, currentBail, currentFL, orderFrozenFund, otherFrozenFund, realFund, fee, transferPL, sellAboutM, goodsFund, issueFund, currentFund, commodityValue, comm, regWarHoseFee, collectionPL, currentRight, inOutFund, holdingPL, otherChange, impawnFund, status, aMHolding, curMHolding, currentOpen, minFund, sFund, customerID, customerName;
        /// <summary>
        /// The code list is built with the record and has no setter, so codes are added to its
        /// M_CodeList in place.
        /// </summary>
        private CodeList codeList = new CodeList();
        public string FirmID { get { return firmID; } set { firmID = value; } }
        public string FirmName { get { return firmName; } set { firmName = value; } }
        /// <summary>
        /// Every double setter in this class uses InvariantCulture, so a value set here and later
        /// serialized keeps '.' as its decimal separator.
        /// </summary>
        public double InitFund { get { return Tools.StrToDouble(initFund); } set { initFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double YesterdayBail { get { return Tools.StrToDouble(yesterdayBail); } set { yesterdayBail = value.ToString(CultureInfo.InvariantCulture); } }
        public double YesterdayFL { get { return Tools.StrToDouble(yesterdayFL); } set { yesterdayFL = value.ToString(CultureInfo.InvariantCulture); } }
        public double CurrentBail { get { return Tools.StrToDouble(currentBail); } set { currentBail = value.ToString(CultureInfo.InvariantCulture); } }
        public double CurrentFL { get { return Tools.StrToDouble(currentFL); } set { currentFL = value.ToString(CultureInfo.InvariantCulture); } }
        public double OrderFrozenFund { get { return Tools.StrToDouble(orderFrozenFund); } set { orderFrozenFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double OtherFrozenFund { get { return Tools.StrToDouble(otherFrozenFund); } set { otherFrozenFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double RealFund { get { return Tools.StrToDouble(realFund); } set { realFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double Fee { get { return Tools.StrToDouble(fee); } set { fee = value.ToString(CultureInfo.InvariantCulture); } }
        public double TransferPL { get { return Tools.StrToDouble(transferPL); } set { transferPL = value.ToString(CultureInfo.InvariantCulture); } }
        public double SellAboutM { get { return Tools.StrToDouble(sellAboutM); } set { sellAboutM = value.ToString(CultureInfo.InvariantCulture); } }
        public double GoodsFund { get { return Tools.StrToDouble(goodsFund); } set { goodsFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double IssueFund { get { return Tools.StrToDouble(issueFund); } set { issueFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double CurrentFund { get { return Tools.StrToDouble(currentFund); } set { currentFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double CommodityValue { get { return Tools.StrToDouble(commodityValue); } set { commodityValue = value.ToString(CultureInfo.InvariantCulture); } }
        public double Comm { get { return Tools.StrToDouble(comm); } set { comm = value.ToString(CultureInfo.InvariantCulture); } }
        public double RegWarHoseFee { get { return Tools.StrToDouble(regWarHoseFee); } set { regWarHoseFee = value.ToString(CultureInfo.InvariantCulture); } }
        public double CollectionPL { get { return Tools.StrToDouble(collectionPL); } set { collectionPL = value.ToString(CultureInfo.InvariantCulture); } }
        public CodeList CodeList { get { return codeList; } }
        public double CurrentRight { get { return Tools.StrToDouble(currentRight); } set { currentRight = value.ToString(CultureInfo.InvariantCulture); } }
        public double InOutFund { get { return Tools.StrToDouble(inOutFund); } set { inOutFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double HoldingPL { get { return Tools.StrToDouble(holdingPL); } set { holdingPL = value.ToString(CultureInfo.InvariantCulture); } }
        public double OtherChange { get { return Tools.StrToDouble(otherChange); } set { otherChange = value.ToString(CultureInfo.InvariantCulture); } }
        public double ImpawnFund { get { return Tools.StrToDouble(impawnFund); } set { impawnFund = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// Status, AMHolding, CurMHolding and CurrentOpen are whole numbers. Their setters use
        /// plain ToString(), and only the double setters pin a culture, because integers have no
        /// decimal separator to vary.
        /// </summary>
        public short Status { get { return Tools.StrToShort(status); } set { status = value.ToString(); } }
        public long AMHolding { get { return Tools.StrToLong(aMHolding); } set { aMHolding = value.ToString(); } }
        public long CurMHolding { get { return Tools.StrToLong(curMHolding); } set { curMHolding = value.ToString(); } }
        public long CurrentOpen { get { return Tools.StrToLong(currentOpen); } set { currentOpen = value.ToString(); } }
        public double MinFund { get { return Tools.StrToDouble(minFund); } set { minFund = value.ToString(CultureInfo.InvariantCulture); } }
        public double SFund { get { return Tools.StrToDouble(sFund); } set { sFund = value.ToString(CultureInfo.InvariantCulture); } }
        /// <summary>
        /// CustomerID and CustomerName, like FirmID and FirmName, pass through as text without
        /// conversion.
        /// </summary>
        public string CustomerID { get { return customerID; } set { customerID = value; } }
        public string CustomerName { get { return customerName; } set { customerName = value; } }
    }
    public class CodeList
    {
        /// <summary>
        /// Starts empty and is exposed read-only; each Code entry carries one text value in M_Code.
        /// </summary>
        private List<Code> m_CodeList = new List<Code>();
        public List<Code> M_CodeList { get { return m_CodeList; } }
    }
    public class Code
    {
        private string m_Code;
        public string M_Code { get { return m_Code; } set { m_Code = value; } }
    }
    /// <summary>
    /// 交易商品种
    /// </summary>
    public class FirmBreedReqVO
    {
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class FirmBreedRepVO
    {
        /// <summary>
        /// Status plus an eagerly built list of F_FirmBreedInfo rows, exposed without setters like
        /// the other responses here.
        /// </summary>
        private CommonResult result = new CommonResult();
        private FirmBreedResultList resultList = new FirmBreedResultList();
        public CommonResult Result { get { return result; } }
        public FirmBreedResultList ResultList { get { return resultList; } }
    }
    public class FirmBreedResultList
    {
        private List<F_FirmBreedInfo> firmBreedInfoList = new List<F_FirmBreedInfo>();
        public List<F_FirmBreedInfo> FirmBreedInfoList { get { return firmBreedInfoList; } }
    }
    public class F_FirmBreedInfo
    {
        /// <summary>
        /// The only field is a text identifier, passed through unchanged.
        /// </summary>
        private string varietytID;
        public string VarietytID { get { return varietytID; } set { varietytID = value; } }
    }
    /// <summary>
    /// 投资者信息
    /// </summary>
    public class InvestorInfoReqVO
    {
        private string userID, sessionID;
        public string UserID { get { return userID; } set { userID = value; } }
        public long SessionID { get { return Tools.StrToLong(sessionID); } set { sessionID = value.ToString(); } }
    }
    public class InvestorInfoRepVO
    {
        /// <summary>
        /// This response uses its own result type instead of CommonResult plus a list. The return
        /// code, message and a single investor's details arrive together, and there are no rows.
        /// </summary>
        private InvestorInfoResult result = new InvestorInfoResult();
        public InvestorInfoResult Result { get { return result; } }
    }
    public class InvestorInfoResult
    {
        private string retCode, retMessage, account, bank, iDNum, name, phone;
        /// <summary>
        /// RetCode is parsed to long as in CommonResult; the remaining fields pass through as text.
        /// </summary>
        public long RetCode { get { return Tools.StrToLong(retCode); } set { retCode = value.ToString(); } }
        public string RetMessage { get { return retMessage; } set { retMessage = value; } }
        public string Account { get { return account; } set { account = value; } }
        public string Bank { get { return bank; } set { bank = value; } }
        public string IDNum { get { return iDNum; } set { iDNum = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string Phone { get { return phone; } set { phone = value; } }
    }
}
