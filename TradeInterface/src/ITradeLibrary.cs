/*
 * Declares what a trade communication library offers its callers: settable connection and logging
 * properties, Initialize and Dispose, and one call per trading request. Most requests take a
 * request VO and return a matching response VO. Logoff, user check, funds, firm info, breed and
 * investor queries take only the user ID. Password scoring, encode and decode work on plain
 * strings, and the order time info pair reads, or writes, a long update time.
 */
using TradeInterface.Zenvovel.DataVO;

namespace TradeInterface.Zenvovel.Interface
{
    /// <summary>
    /// 交易通讯库接口
    /// </summary>
    public interface ITradeLibrary
    {
        int ProtocolID { get; set; }
        bool IsWriteLog { get; set; }
        string IpAddress { get; set; }
        int Port { get; set; }
        string CommunicationUrl { get; set; }
        void Initialize();
        void Dispose();
        int passwordScore(string password);
        int GetNum(GetNumRequestVO req);
        LogonResponseVO Logon(LogonRequestVO req);
        void ReadOrderTimeInfo();
        void WriteOrderTimeInfo(long updateTime);
        string encode(string str);
        string decode(string str);
        ResponseVO Logoff(string userID);
        ResponseVO CheckUser(string userID);
        ResponseVO ChangePwd(ChgPwdRequestVO req);
        FirmFundsResponseVO GetFirmFunds(string userID);
        FirmInfoResponseVO GetFirmInfo(string userID);
        ResponseVO Order(OrderRequestVO req);
        ResponseVO WithDrawOrder(WithDrawOrderRequestVO req);
        TradeQueryResponseVO TradeQuery(TradeQueryRequestVO req);
        TradeSumQueryResponseVO TradeSumQuery(TradeSumQueryRequestVO req);
        SysTimeQueryResponseVO GetSysTime(SysTimeQueryRequestVO req);
        OrderQueryResponseVO OrderQuery(OrderQueryRequestVO req);
        /// <summary>
        /// AllOrderQuery uses the same request and response types as OrderQuery, so the two calls
        /// differ only in what an implementation returns, not in the shapes exchanged.
        /// </summary>
        OrderQueryResponseVO AllOrderQuery(OrderQueryRequestVO req);
        HoldingDetailResponseVO HoldPtByPrice(HoldingDetailRequestVO req);
        TradeOrderOpponentResponse TradeOpponentInfoQuery(TradeOrderOpponentRequestVO req);
        HoldingQueryResponseVO HoldingQuery(HoldingQueryRequestVO req);
        CommDataQueryResponseVO CommDataQuery(CommDataQueryRequestVO req);
        CommodityQueryResponseVO CommodityQuery(CommodityQueryRequestVO req);
        MarketQueryResponseVO MarketQuery(MarketQueryRequestVO req);
        FirmbreedQueryResponseVO FirmbreedQuery(string userID);
        InvestorInfoResponseVO GetInvestorInfo(string userID);
    }
}
