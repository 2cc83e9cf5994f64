/*
 * Checks TradeLibrary's requests and replies against the seeded book, with expected values worked
 * out from its prices and quantities. Several tests rely on state the library keeps between calls:
 * the per-user key file sent back at logon, the order cache merged by update time, the trade
 * buffer file, and the check number that stops broadcasts being resent.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using HttpTrade.Zenvovel.MEBS.Lib;
using HttpTrade.Zenvovel.MEBS.VO;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// TradeLibrary 的各项业务，经交易服务器替身（数据见 stubs/TradeServerData.xml：
// 01600001 价位 0.5、涨跌停 90~110、最小数量 10；乙交易商挂卖 101×50、102×100、101×30，挂买 99×40、98.5×60）
public class TradeLibraryTests : TestEnv
{
    const string U = "000001";

    /// <summary>
    /// Defaults to commodity 600001 in market 01 with settle basis 1 (open); BuySell 1 buys and 2
    /// sells, as the matching tests show.
    /// </summary>
    static ResponseVO Order(TradeLibrary t, short bs, double price, long qty, string comm = "600001", string market = "01", short sb = 1)
    {
        return t.Order(new OrderRequestVO { UserID = U, MarketID = market, CommodityID = comm, BuySell = bs, SettleBasis = sb, Price = price, Quantity = qty });
    }
    static OrderInfo[] Orders(TradeLibrary t)
    {
        return t.AllOrderQuery(new OrderQueryRequestVO { UserID = U }).OrderInfoList.ToArray();
    }
    /// <summary>
    /// The key file holds one length-prefixed big-endian UTF-16 string, the same format the library
    /// reads back at logon.
    /// </summary>
    static string ReadKey()
    {
        using (BinaryReader r = new BinaryReader(File.OpenRead(U + ".key"), Encoding.BigEndianUnicode)) return r.ReadString();
    }
    static void WriteKey(string key)
    {
        using (BinaryWriter w = new BinaryWriter(File.Create(U + ".key"), Encoding.BigEndianUnicode)) w.Write(key);
    }

    [Fact]
    public void Logon_KeepsRandomKeyAndChecksPasswordAndRegisterWord()
    {
        Logon();
        // The first logon stores a non-empty key in 000001.key.
        string key = ReadKey();
        Assert.NotEmpty(key);
        Logon(); // 读 000001.key 作 RegisterWord 送回
        // Each logon replaces the key, so the second key differs from the first.
        Assert.NotEqual(key, ReadKey());
        // 别处（另一个工作目录）登录过之后，这里保存的先前发给该用户的注册码仍有效
        WriteKey(key);
        // Restoring the earlier key still logs on, because the server still accepts a code it
        // issued before.
        Logon();
        Assert.Contains("密码错误", Lib().Logon(new LogonRequestVO { UserID = U, Password = "Wrong#123" }).RetMessage);
        // A key the server never issued makes logon fail with -1 and a message about the register
        // code.
        WriteKey("BAD");
        LogonResponseVO r = Lib().Logon(new LogonRequestVO { UserID = U, Password = "11111111" });
        Assert.Equal(-1, r.RetCode);
        Assert.Contains("注册码", r.RetMessage);
    }

    [Fact]
    public void CheckUser_Logoff_EndSession()
    {
        TradeLibrary t = Logon();
        Assert.Equal(0, t.CheckUser(U).RetCode);
        // Logoff succeeds while the session is alive; after it, CheckUser on the same library
        // reports the session expired.
        Assert.Equal(0, t.Logoff(U).RetCode);
        Assert.Equal("会话已失效，请重新登录！", t.CheckUser(U).RetMessage);
    }

    [Fact]
    public void ChangePwd_NeedsOldPassword()
    {
        TradeLibrary t = Logon();
        Assert.Contains("原密码错误", t.ChangePwd(new ChgPwdRequestVO { UserID = U, OldPassword = "x1234567", NewPassword = "New#12345" }).RetMessage);
        Assert.Equal(0, t.ChangePwd(new ChgPwdRequestVO { UserID = U, OldPassword = "11111111", NewPassword = "New#12345" }).RetCode);
        // After the change the old password is refused and the new one works.
        Assert.Equal(-1, Lib().Logon(new LogonRequestVO { UserID = U, Password = "11111111" }).RetCode);
        Logon(U, "New#12345");
    }

    [Fact]
    public void FirmFunds_FirmInfo_FreezeForRestingOrder()
    {
        TradeLibrary t = Logon();
        Assert.Equal(998100, t.GetFirmFunds(U).RealFunds, 2); // 1000000 - 95*100*0.2 的持仓保证金
        Assert.Equal(0, Order(t, 1, 95, 10).RetCode);
        FirmInfoResponseVO f = t.GetFirmInfo(U);
        Assert.Equal("A001", f.FirmID);
        Assert.Equal(new[] { "A00101", "A00102" }, f.CDS.Select(c => c.CD));
        // Current bail is the opening margin 95×100×0.2 = 1900.
        Assert.Equal(1900, f.CurrentBail, 2);
        // The resting order 95×10 = 950 freezes 950×0.203 = 192.85, which is then taken off the
        // real funds.
        Assert.Equal(950 * 0.203, f.OrderFrozenFund, 2);
        Assert.Equal(998100 - 950 * 0.203, t.GetFirmFunds(U).RealFunds, 2);
    }

    [Theory]
    [InlineData(111, 10, "应在90与110之间")]
    [InlineData(100.3, 10, "最小变动价位")]
    [InlineData(100, 15, "最小变动数量为【10】")]
    [InlineData(110, 50000, "可用资金不足")]
    public void Order_Refused(double price, int qty, string msg)
    {
        ResponseVO r = Order(Logon(), 1, price, qty);
        Assert.Equal(-1, r.RetCode);
        Assert.Contains(msg, r.RetMessage);
    }

    [Fact]
    public void Order_MatchesRestingOrders_TradesHoldingsOpponent()
    {
        TradeLibrary t = Logon();
        Assert.Equal(0, Order(t, 1, 102, 60).RetCode); // 101×50 先挂，再 101×30 成交 10，价格为挂单价
        TradeInfo[] tr = t.TradeQuery(new TradeQueryRequestVO { UserID = U }).TradeInfoList.ToArray();
        // The 102×60 buy fills 50 and then 10 at the resting price 101, never at its own limit.
        Assert.Equal(new long[] { 50, 10 }, tr.Select(x => x.TradeQuantity));
        Assert.All(tr, x => Assert.Equal(101, x.TradePrice));
        // State 3 is what the fully filled order reports.
        Assert.Equal(3, Orders(t).Single().State);
        TradeOrderOpponentResponse op = t.TradeOpponentInfoQuery(new TradeOrderOpponentRequestVO { UserID = U, TradeNO = tr[0].TradeNO });
        Assert.Equal("B001", op.OpponentID);
        Assert.Equal("乙交易商", op.OpponentName);
        HoldingInfo h = t.HoldingQuery(new HoldingQueryRequestVO { UserID = U }).HoldingInfoList.Single();
        Assert.Equal(("01", "600001", 160L), (h.MarketID, h.CommodityID, h.BuyHolding));
        // 160 = 100 held + 60 bought; average (9500 + 6060) / 160 = 97.25.
        Assert.Equal((95 * 100 + 101 * 60) / 160.0, h.BuyAverage, 6);
        var d = t.HoldPtByPrice(new HoldingDetailRequestVO { UserID = U, MarketID = "01", CommodityID = "600001" }).HoldingDetailInfoList;
        Assert.Equal(new[] { (95.0, 100L), (101.0, 60L) }, d.Select(x => (x.Price, x.AmountOnOrder)));
        // 卖出平仓 50：与挂买 99×40 成交，平掉 95 的持仓，盈亏 (99-95)*40
        Assert.Equal(0, Order(t, 2, 99, 50, sb: 2).RetCode);
        TradeInfo c = t.TradeQuery(new TradeQueryRequestVO { UserID = U }).TradeInfoList.Last();
        // TransferPL 160 = (99 − 95) × 40; holding drops to 160 − 40 = 120.
        Assert.Equal((99.0, 40L, 160.0), (c.TradePrice, c.TradeQuantity, c.TransferPL));
        Assert.Equal(120, t.HoldingQuery(new HoldingQueryRequestVO { UserID = U }).HoldingInfoList.Single().BuyHolding);
        Assert.Equal(2, Orders(t).Last().State); // 余 10 挂单
    }

    [Fact]
    public void NoAnswer_IsFailureWithMessage()
    {
        TradeLibrary t = Logon();
        Server.Stop();
        // Both an in-session order and a fresh logon return the same no-answer message once the
        // server is gone.
        foreach (ResponseVO r in new ResponseVO[] { Order(t, 1, 100, 10), Lib().Logon(new LogonRequestVO { UserID = U, Password = "11111111" }) })
        {
            Assert.NotEqual(0, r.RetCode);
            Assert.Equal("服务器没有应答！", r.RetMessage);
        }
    }

    [Fact]
    public void HoldingQuery_LatestPriceProfitAndRatio()
    {
        // 600002：买入挂卖 51×5（最新价 51）；乙交易商挂买 49×1，卖出平仓 1 与之成交：余 4@51，最新价 49
        TradeLibrary t = Logon();
        Assert.Equal(0, Order(t, 1, 51, 5, "600002").RetCode);
        Assert.Equal(0, Logon("000002", "22222222").Order(new OrderRequestVO { UserID = "000002", MarketID = "01", CommodityID = "600002", BuySell = 1, SettleBasis = 1, Price = 49, Quantity = 1 }).RetCode);
        // Logging on the second firm replaces the static session, so firm one logs on again before
        // selling.
        t = Logon();
        Assert.Equal(0, Order(t, 2, 49, 1, "600002", sb: 2).RetCode);
        HoldingInfo[] h = t.HoldingQuery(new HoldingQueryRequestVO { UserID = U }).HoldingInfoList.OrderBy(x => x.CommodityID).ToArray();
        // 600001：95×100，最新价为昨结算价 100，盈利；600002：(49-51)*4*10 亏损，比例为占持仓成本的百分比
        Assert.Equal((500, 5.26, -80, -3.92), (h[0].NewPriceLP, Math.Round(h[0].LPRadio, 2), h[1].NewPriceLP, Math.Round(h[1].LPRadio, 2)));
    }

    [Fact]
    public void WithDrawOrder_NotWhenFilled()
    {
        TradeLibrary t = Logon();
        Order(t, 1, 95, 10);
        Order(t, 1, 101, 10);
        OrderInfo[] o = Orders(t);
        // The 95 buy rests and can be withdrawn; the 101 buy filled against the resting sell, so
        // its withdrawal is refused.
        Assert.Equal(0, t.WithDrawOrder(new WithDrawOrderRequestVO { UserID = U, OrderNo = o[0].OrderNO }).RetCode);
        Assert.Contains("全部成交", t.WithDrawOrder(new WithDrawOrderRequestVO { UserID = U, OrderNo = o[1].OrderNO }).RetMessage);
    }

    [Fact]
    public void OrderQuery_MergesOrdersChangedSinceUpdateTime()
    {
        TradeLibrary t = Logon();
        Order(t, 1, 95, 10);
        Order(t, 1, 96, 10);
        OrderQueryRequestVO q = new OrderQueryRequestVO { UserID = U };
        Assert.Equal(2, t.OrderQuery(q).OrderInfoList.Count);
        t.WithDrawOrder(new WithDrawOrderRequestVO { UserID = U, OrderNo = Orders(t)[0].OrderNO });
        OrderQueryResponseVO r = t.AllOrderQuery(q);
        Assert.Equal(1, r.TotalRecord); // 服务器只发来上次查询后变化的（撤掉的）那一笔，合并进缓存
        // The withdrawn order now has state 4 and the open one state 1.
        Assert.Equal(new short[] { 4, 1 }, r.OrderInfoList.Select(x => x.State));
        // OrderQuery lists only the order still open, priced 96.
        Assert.Equal(96, t.OrderQuery(q).OrderInfoList.Single().OrderPrice);
    }

    [Fact]
    public void TradeQuery_OnlyNewTrades_MarketFilter_TradeSum()
    {
        TradeLibrary t = Logon();
        Order(t, 1, 101, 10);
        Order(t, 1, 20.5, 100, "700001", "02");
        TradeQueryRequestVO q = new TradeQueryRequestVO { UserID = U };
        Assert.Equal(2, t.TradeQuery(q).TradeInfoList.Count);
        TradeQueryResponseVO r = t.TradeQuery(q);
        // A repeat query reports TotalRecord 0 new trades but still returns the two cached ones.
        Assert.Equal((0L, 2), (r.TotalRecord, r.TradeInfoList.Count));
        Order(t, 1, 101, 20);
        // Filtering by market 02 returns only the 700001 trade.
        TradeInfo m = t.TradeQuery(new TradeQueryRequestVO { UserID = U, MarketID = "02" }).TradeInfoList.Single();
        Assert.Equal(("02", "700001", 20.5), (m.MarketID, m.CommodityID, m.TradePrice));
        Assert.Equal(3, t.TradeQuery(q).TradeInfoList.Select(x => x.TradeNO).Distinct().Count());
        var s = t.TradeSumQuery(new TradeSumQueryRequestVO { UserID = U }).TradeSumInfoList.ToDictionary(x => x.CommodityID);
        // 10 + 20 bought at 101 give BuyQty 30, average 101; commission on 700001 is 100 × 20.5 ×
        // 0.001 = 2.05.
        Assert.Equal((30L, 101.0), (s["600001"].BuyQty, s["600001"].BuyAvg));
        Assert.Equal(100 * 20.5 * 0.001, s["700001"].BuyComm, 6);
        // 当天的成交缓存文件（满 500 笔写入）再次登录时读入：之后的查询不把读入的成交再写进文件
        t.WriteInfo(Enumerable.Range(1, 500).Select(i => new M_TradeInfo { TradeNO = i, CommodityID = "01600001" }).ToList());
        long size = new FileInfo(U + "tradebuffer.buf").Length;
        Assert.Equal(500, Logon().TradeQuery(q).TradeInfoList.Count);
        // Logging on again reads the 500 buffered trades, and the file size stays the same.
        Assert.Equal(size, new FileInfo(U + "tradebuffer.buf").Length);
    }

    [Fact]
    public void GetSysTime_BroadcastsOnceAndNewTradeMessages()
    {
        TradeLibrary t = Logon();
        SysTimeQueryRequestVO q = new SysTimeQueryRequestVO { UserID = U };
        SysTimeQueryResponseVO r = t.GetSysTime(q);
        Assert.Equal(0, r.RetCode);
        Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd"), r.CurrentDate);
        // The first call returns both seeded broadcasts.
        Assert.Equal(2, r.BroadcastList.Count);
        Assert.Null(t.GetSysTime(q).BroadcastList); // 校验码取自上次的 Number；广播不再重发
        Order(t, 1, 101, 10);
        r = t.GetSysTime(q);
        // After one filled order the next call reports one new trade, total 1, with its details;
        // the call after that reports none.
        Assert.Equal((1, 1L), (r.NewTrade, r.TradeTotal));
        TradeMessage m = r.TradeMessageList.Single();
        Assert.Equal(("01", "600001", 10L), (m.MarketID, m.CommodityID, m.TradeQuatity));
        Assert.Equal(0, t.GetSysTime(q).NewTrade);
    }

    [Fact]
    public void CommDataQuery_QuoteFromBookAndTrades()
    {
        TradeLibrary t = Logon();
        CommDataQueryRequestVO q = new CommDataQueryRequestVO { UserID = U, MarketID = "01", CommodityID = "600001" };
        CommData d = t.CommDataQuery(q).CommDataList.Single();
        // Best bid 99×40 then 98.5×60; the two 101 sells merge into offer 101×80, then 102×100.
        Assert.Equal((99.0, 40L, 98.5, 60L), (d.Bid, d.BidVol, d.BPrice2, d.BValue2));
        Assert.Equal((101.0, 80L, 102.0, 100L), (d.Offer, d.OfferVol, d.SPrice2, d.SValue2));
        Order(t, 1, 101, 60);
        d = t.CommDataQuery(q).CommDataList.Single();
        // Buying 60 at 101 leaves 20 offered there, sets last price 101, volume 60, and change 1
        // against the previous settlement price of 100.
        Assert.Equal((101.0, 20L, 101.0, 60L, 1.0), (d.Offer, d.OfferVol, d.Last, d.VolToday, d.Change));
    }

    [Fact]
    public void CommodityQuery_MarketQuery()
    {
        TradeLibrary t = Logon();
        CommodityInfo c = t.CommodityQuery(new CommodityQueryRequestVO { UserID = U, MarketID = "01", CommodityID = "600001" }).CommodityInfoList.Single();
        // Matches the seeded 0.5 price step, 90–110 limits and minimum quantity 10.
        Assert.Equal(("01", "600001", 0.5, 110.0, 90.0, 10), (c.MarketID, c.CommodityID, c.Spread, c.SpreadUp, c.SpreadDown, c.MinQty));
        // Without a commodity filter all three commodities are returned.
        Assert.Equal(3, t.CommodityQuery(new CommodityQueryRequestVO { UserID = U }).CommodityInfoList.Count);
        Assert.Equal("现货二部", t.MarketQuery(new MarketQueryRequestVO { UserID = U, MarketID = "02" }).MarkeInfoList.Single().MarketName);
    }

    [Fact]
    public void FirmbreedQuery_GetInvestorInfo()
    {
        TradeLibrary t = Logon();
        // Varieties come back in the seeded order.
        Assert.Equal(new[] { "CP", "ZS", "YP" }, t.FirmbreedQuery(U).FirmBreedInfoList.Select(b => b.VarietyID));
        InvestorInfoResponseVO i = t.GetInvestorInfo(U);
        Assert.Equal(("张三", "工商银行", "6222000011112222"), (i.Name, i.Bank, i.Account));
    }

    [Fact]
    public void OppInfoQuery_OppositeFirmsAtPrice()
    {
        TradeLibrary t = Logon();
        OppInfo o = t.OppInfoQuery(new OppInfoQueryRequestVO { UserID = U, CommodityID = "600001", BuySell = 1, Price = 101, Quantity = 10 }).oppInfoList.Single();
        // Buying 10 at 101 lists firm B001 on the sell side (type 2) with its 50 + 30 = 80 offered
        // at that price.
        Assert.Equal(("B001", (short)2, 80L), (o.Code, o.Type, o.Qty));
    }
}
