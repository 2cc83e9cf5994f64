// 交易服务器替身：代替交易所的交易服务器（stand-in for the exchange's trade server）。
// HttpListener 监听 http://127.0.0.1:PORT/：POST /tradeweb/httpXmlServlet 收发协议 XML（HttpTrade.Zenvovel.MEBS.VO），
// GET 提供银行、仓库两个网页插件的页面。数据来自数据文件（stubs/TradeServerData.xml），全部在内存中处理。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using HttpTrade.Zenvovel.MEBS.VO;

namespace TradeServer
{
    public class Server
    {
        public const string TradePath = "/tradeweb/httpXmlServlet";
        static readonly Dictionary<string, string> Pages = new Dictionary<string, string>
        {
            { "/money/main_1.jsp", "银行转账|银行接口：登录前页面" },
            { "/money/main.jsp", "银行转账|银行接口：登录后页面" },
            { "/Warehouse_user/trader/public/login_1.jsp", "仓库及交收|仓库：登录前页面" },
            { "/Warehouse_user/trader/index.jsp", "仓库及交收|仓库：登录后页面" },
        };

        class Comm { public string Market, Code, Name, Variety, Delivery; public double PrevClear, Spread, Up, Down, Size, Margin, Fee; public int MinQty; public string ID { get { return Market + Code; } } }
        class Firm { public string ID, Name, Customer, CustomerName, Account, Bank, IDNum, Phone; public string[] Codes, Breeds; public double InitFund, Cash, Fees, PL; }
        class User { public string ID, Password, LastIP, LastTime; public Firm Firm; public int Number; public HashSet<string> Keys = new HashSet<string>(); }
        class Session { public User User; public int Number; }
        class Order { public long No, Stamp, Qty, Balance; public User User; public Comm Comm; public short BS, SB, State = 1; public double Price; public string Time, WithDrawTime = ""; }
        class Trade { public long No, Qty; public Order Order; public Trade Opp; public double Price, Fee, PL; public string Time; }
        class Lot { public Firm Firm; public Comm Comm; public short BS; public double Price; public long Qty; }

        HttpListener listener;
        readonly Random rnd = new Random();
        readonly EncryptInterface.EncryptInterface enc = new EncryptInterface.EncryptInterface();
        string tradeSite;
        List<XElement> markets;
        List<Comm> comms = new List<Comm>();
        Dictionary<string, Firm> firms = new Dictionary<string, Firm>();
        Dictionary<string, User> users = new Dictionary<string, User>();
        Dictionary<long, Session> sessions = new Dictionary<long, Session>();
        List<Order> orders = new List<Order>();
        List<Trade> trades = new List<Trade>();
        List<Lot> lots = new List<Lot>();
        List<KeyValuePair<long, string>> broadcasts;
        long orderNo, tradeNo, stamp;

        public void Start(int port, string dataFile)
        {
            Load(XElement.Load(dataFile));
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }
        public void Stop()
        {
            listener.Close();
        }

        static string A(XElement e, string n) { return (string)e.Attribute(n) ?? ""; }
        static double D(XElement e, string n) { return double.Parse(A(e, n), CultureInfo.InvariantCulture); }
        static string Now { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); } }

        void Load(XElement x)
        {
            tradeSite = A(x, "TradeSite");
            markets = x.Elements("Market").ToList();
            foreach (XElement e in x.Elements("Commodity"))
                comms.Add(new Comm { Market = A(e, "Market"), Code = A(e, "Code"), Name = A(e, "Name"), Variety = A(e, "Variety"), Delivery = A(e, "Delivery"), PrevClear = D(e, "PrevClear"), Spread = D(e, "Spread"), Up = D(e, "SpreadUp"), Down = D(e, "SpreadDown"), MinQty = (int)D(e, "MinQty"), Size = D(e, "CtrtSize"), Margin = D(e, "Margin"), Fee = D(e, "Fee") });
            foreach (XElement e in x.Elements("Firm"))
                firms[A(e, "ID")] = new Firm { ID = A(e, "ID"), Name = A(e, "Name"), Customer = A(e, "Customer"), CustomerName = A(e, "CustomerName"), Account = A(e, "Account"), Bank = A(e, "Bank"), IDNum = A(e, "IDNum"), Phone = A(e, "Phone"), Codes = A(e, "Codes").Split(','), Breeds = A(e, "Breeds").Split(','), InitFund = D(e, "InitFund"), Cash = D(e, "InitFund") };
            foreach (XElement e in x.Elements("User"))
                users[A(e, "ID")] = new User { ID = A(e, "ID"), Password = A(e, "Password"), Firm = firms[A(e, "Firm")] };
            foreach (XElement e in x.Elements("Holding"))
                lots.Add(new Lot { Firm = firms[A(e, "Firm")], Comm = Find(A(e, "Commodity")), BS = (short)D(e, "BuySell"), Price = D(e, "Price"), Qty = (long)D(e, "Qty") });
            foreach (XElement e in x.Elements("Order"))
                PlaceOrder(users[A(e, "User")], A(e, "Commodity"), (short)D(e, "BuySell"), 1, D(e, "Price"), (long)D(e, "Qty"));
            broadcasts = x.Elements("Broadcast").Select(e => new KeyValuePair<long, string>((long)D(e, "ID"), A(e, "Content"))).ToList();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                try
                {
                    string path = c.Request.Url.AbsolutePath, text, type = "text/xml; charset=utf-8";
                    if (c.Request.HttpMethod == "POST" && path == TradePath)
                    {
                        string body = new StreamReader(c.Request.InputStream, Encoding.UTF8).ReadToEnd();
                        object req = XmlVO.FromXml(body);
                        text = req == null ? null : XmlVO.ToXml(Handle(req, c.Request.RemoteEndPoint.Address.ToString()));
                    }
                    else if (c.Request.HttpMethod == "GET" && Pages.ContainsKey(path))
                    {
                        string[] p = Pages[path].Split('|');
                        text = "<html><head><meta charset=\"utf-8\"><title>" + p[0] + "</title></head><body><h1>" + p[0] + "</h1><p>" + p[1] + "（" + path + "）</p></body></html>";
                        type = "text/html; charset=utf-8";
                    }
                    else text = null;
                    if (text == null) c.Response.StatusCode = 404;
                    else
                    {
                        byte[] b = Encoding.UTF8.GetBytes(text);
                        c.Response.ContentType = type;
                        c.Response.ContentLength64 = b.Length;
                        c.Response.OutputStream.Write(b, 0, b.Length);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    c.Response.StatusCode = 500;
                }
                c.Response.Close();
            }
        }

        // 请求分发：GetNum、Logon 之外的请求都先核对会话
        object Handle(object req, string ip)
        {
            if (req is GetNumReqVO) return GetNum((GetNumReqVO)req);
            if (req is LogonReqVO) return Logon((LogonReqVO)req, ip);
            string uid = (string)req.GetType().GetProperty("UserID").GetValue(req);
            long sid = (long)req.GetType().GetProperty("SessionID").GetValue(req);
            Session s;
            if (!sessions.TryGetValue(sid, out s) || s.User.ID != uid)
                return Fail(req, "会话已失效，请重新登录！");
            User u = s.User;
            switch (req)
            {
                case CheckUserReqVO q:
                    return CodeOk(u, q.EncryptCode) ? Ok(req, "") : Fail(req, "校验码错误！");
                case LogoffReqVO q:
                    sessions.Remove(sid);
                    return Ok(req, "已安全退出！");
                case ChgPwdReqVO q:
                    if (q.OldPassword != u.Password) return Fail(req, "原密码错误！");
                    u.Password = q.NewPassword;
                    return Ok(req, "密码修改成功！");
                case OrderReqVO q:
                    string err = PlaceOrder(u, q.CommodityID, q.BuySell, q.SettleBasis, q.Price, q.Quantity);
                    return err != null ? Fail(req, err) : Ok(req, "委托成功！委托单号：" + orderNo);
                case WithDrawOrderReqVO q:
                    Order o = orders.Find(x => x.No == q.OrderNo && x.User == u);
                    if (o == null) return Fail(req, "委托单不存在！");
                    if (o.State == 3) return Fail(req, "委托已全部成交，不能撤单！");
                    if (o.State == 4) return Fail(req, "委托已撤单！");
                    o.State = 4; o.WithDrawTime = Now; o.Stamp = ++stamp;
                    return Ok(req, "撤单成功！");
                case SysTimeQueryReqVO q: return SysTime(q, s);
                case WeekOrderQueryReqVO q: return WeekOrders(q, u);
                case TradeQueryReqVO q: return TradeQuery(q, u);
                case TradeSumQueryReqVO q: return TradeSum(u);
                case HoldingQueryReqVO q: return Holdings(q, u);
                case HoldingDetailReqVO q: return HoldingDetail(q, u);
                case TradeOrderOpponentReqVO q:
                    Trade t = trades.Find(x => x.No == q.TradeNO && x.Order.User == u);
                    if (t == null) return Fail(req, "成交记录不存在！");
                    TradeOrderOpponentRepVO to = new TradeOrderOpponentRepVO();
                    to.Result.OpponentID = t.Opp.Order.User.Firm.ID;
                    to.Result.OpponentName = t.Opp.Order.User.Firm.Name;
                    return to;
                case CommDataQueryReqVO q: return CommData(q);
                case CommodityQueryReqVO q: return Commodities(q);
                case MarketQueryReqVO q:
                    MarketQueryRepVO mq = new MarketQueryRepVO();
                    foreach (XElement m in markets.Where(x => string.IsNullOrEmpty(q.MarketID) || A(x, "ID") == q.MarketID))
                        mq.ResultList.MarkeInfoList.Add(new M_MarkeInfo { MarketID = A(m, "ID"), MarketName = A(m, "Name"), ShortName = A(m, "ShortName"), Status = (short)D(m, "Status"), FirmID = u.Firm.ID });
                    return mq;
                case FirmFundsReqVO q:
                    FirmFundsRepVO ff = new FirmFundsRepVO();
                    ff.ResultList.FirmInfoList.Add(new FirmFunds { RealFunds = Available(u.Firm) });
                    return ff;
                case FirmInfoReqVO q: return FirmInfo(u.Firm);
                case FirmBreedReqVO q:
                    FirmBreedRepVO fb = new FirmBreedRepVO();
                    fb.ResultList.FirmBreedInfoList.AddRange(u.Firm.Breeds.Select(b => new F_FirmBreedInfo { VarietytID = b }));
                    return fb;
                case InvestorInfoReqVO q:
                    InvestorInfoRepVO ii = new InvestorInfoRepVO();
                    Firm f = u.Firm;
                    ii.Result.Account = f.Account; ii.Result.Bank = f.Bank; ii.Result.IDNum = f.IDNum; ii.Result.Name = f.CustomerName; ii.Result.Phone = f.Phone;
                    return ii;
                case OppInfoQueryReqVO q: return OppInfo(q, u);
            }
            return Fail(req, "不支持的请求！");
        }

        // 按请求类名建应答对象，填写 Result 的返回码与信息
        static object Reply(object req, long code, string msg)
        {
            object rep = Activator.CreateInstance(typeof(XmlVO).Assembly.GetType(req.GetType().FullName.Replace("ReqVO", "RepVO")));
            object r = rep.GetType().GetProperty("Result").GetValue(rep);
            r.GetType().GetProperty("RetCode").SetValue(r, code);
            (r.GetType().GetProperty("RetMessage") ?? r.GetType().GetProperty("Message")).SetValue(r, msg);
            return rep;
        }
        static object Ok(object req, string msg) { return Reply(req, 0, msg); }
        static object Fail(object req, string msg) { return Reply(req, -1, msg); }

        // 校验码：上次下发的随机数按 EncryptInterface 的规则算出的值；未下发过随机数时不校验。随机数只用一次
        bool CodeOk(User u, string code)
        {
            int n = u.Number;
            u.Number = 0;
            return n == 0 || code == enc.Encrpt(n).ToString();
        }

        object GetNum(GetNumReqVO q)
        {
            GetNumRepVO rep = new GetNumRepVO();
            User u;
            if (users.TryGetValue(q.UserID ?? "", out u))
                rep.Result.Number = u.Number = rnd.Next(1, 1000000);
            return rep;
        }

        object Logon(LogonReqVO q, string ip)
        {
            LogonRepVO rep = new LogonRepVO();
            User u;
            string err = !users.TryGetValue(q.UserID ?? "", out u) || u.Password != q.Password ? "用户代码或密码错误！"
                : !CodeOk(u, q.EncryptCode) ? "校验码错误！"
                : !string.IsNullOrEmpty(q.RegisterWord) && u.Keys.Count > 0 && !u.Keys.Contains(q.RegisterWord) ? "注册码错误，请重新登录！" : null;
            if (err != null)
            {
                rep.Result.RetCode = -1;
                rep.Result.RetMessage = err;
                return rep;
            }
            long sid = rnd.Next(100000, int.MaxValue);
            sessions[sid] = new Session { User = u };
            rep.Result.RetCode = sid;
            rep.Result.RetMessage = "登录成功！";
            rep.Result.LastIP = u.LastIP;
            rep.Result.LastTime = u.LastTime;
            rep.Result.RandomKey = rnd.Next().ToString("X8") + rnd.Next().ToString("X8");
            u.Keys.Add(rep.Result.RandomKey);
            u.LastIP = ip;
            u.LastTime = Now;
            return rep;
        }

        Comm Find(string id)
        {
            if (id == null || id.Length <= 2) return null;
            return id.StartsWith("99") ? comms.Find(c => c.Code == id.Substring(2)) : comms.Find(c => c.ID == id);
        }
        bool Sel(Comm c, string market, string commID)
        {
            return string.IsNullOrEmpty(commID) ? string.IsNullOrEmpty(market) || c.Market == market : Find(commID) == c;
        }
        static double Amount(Comm c, double price, long qty) { return price * qty * c.Size; }
        double Last(Comm c)
        {
            Trade t = trades.LastOrDefault(x => x.Order.Comm == c);
            return t == null ? c.PrevClear : t.Price;
        }
        double Margin(Firm f) { return lots.Where(l => l.Firm == f).Sum(l => Amount(l.Comm, l.Price, l.Qty) * l.Comm.Margin); }
        double Frozen(Firm f) { return orders.Where(o => o.User.Firm == f && o.SB == 1 && o.State <= 2).Sum(o => Amount(o.Comm, o.Price, o.Balance) * (o.Comm.Margin + o.Comm.Fee)); }
        double Floating(IEnumerable<Lot> ls) { return ls.Sum(l => (Last(l.Comm) - l.Price) * l.Qty * l.Comm.Size * (l.BS == 1 ? 1 : -1)); }
        double Available(Firm f) { return f.Cash - Margin(f) - Frozen(f); }
        // 可平数量：对方向持仓减去未成交的平仓委托
        long Closable(Firm f, Comm c, short bs)
        {
            return lots.Where(l => l.Firm == f && l.Comm == c && l.BS != bs).Sum(l => l.Qty)
                - orders.Where(o => o.User.Firm == f && o.Comm == c && o.BS == bs && o.SB == 2 && o.State <= 2).Sum(o => o.Balance);
        }

        // 委托：检查后按价格优先、时间优先与对方挂单撮合（成交价为挂单价），余量挂单。返回 null 表示成功
        string PlaceOrder(User u, string commID, short bs, short sb, double price, long qty)
        {
            Comm c = Find(commID);
            if (c == null) return "藏品代码不存在！";
            if ((bs != 1 && bs != 2) || (sb != 1 && sb != 2)) return "买卖或开平标志错误！";
            if (price > c.Up || price < c.Down) return "价格不符合要求！应在" + c.Down + "与" + c.Up + "之间！";
            if (Math.Abs(price / c.Spread - Math.Round(price / c.Spread)) > 1e-6) return "价格不符合要求！藏品价格最小变动价位为【" + c.Spread + "】";
            if (qty <= 0 || qty % c.MinQty != 0) return "数量不符合要求！藏品最小变动数量为【" + c.MinQty + "】";
            if (sb == 1 && Amount(c, price, qty) * (c.Margin + c.Fee) > Available(u.Firm)) return "可用资金不足！";
            if (sb == 2 && qty > Closable(u.Firm, c, bs)) return "可平持仓不足！";
            Order o = new Order { No = ++orderNo, Stamp = ++stamp, User = u, Comm = c, BS = bs, SB = sb, Price = price, Qty = qty, Balance = qty, Time = Now };
            orders.Add(o);
            var book = orders.Where(x => x.Comm == c && x.BS != bs && x.State <= 2 && x.User.Firm != u.Firm && (bs == 1 ? x.Price <= price : x.Price >= price))
                .OrderBy(x => bs == 1 ? x.Price : -x.Price).ThenBy(x => x.No).ToList();
            foreach (Order r in book)
            {
                if (o.Balance == 0) break;
                long n = Math.Min(o.Balance, r.Balance);
                Trade a = Fill(o, n, r.Price), b = Fill(r, n, r.Price);
                a.Opp = b; b.Opp = a;
            }
            return null;
        }
        Trade Fill(Order o, long qty, double price)
        {
            o.Balance -= qty;
            o.State = (short)(o.Balance == 0 ? 3 : 2);
            o.Stamp = ++stamp;
            Firm f = o.User.Firm;
            Trade t = new Trade { No = ++tradeNo, Order = o, Price = price, Qty = qty, Fee = Amount(o.Comm, price, qty) * o.Comm.Fee, Time = Now };
            trades.Add(t);
            f.Cash -= t.Fee;
            f.Fees += t.Fee;
            if (o.SB == 1)
                lots.Add(new Lot { Firm = f, Comm = o.Comm, BS = o.BS, Price = price, Qty = qty });
            else
                foreach (Lot l in lots.Where(l => l.Firm == f && l.Comm == o.Comm && l.BS != o.BS).ToList())
                {
                    long n = Math.Min(qty, l.Qty);
                    if (n == 0) break;
                    double pl = (price - l.Price) * n * o.Comm.Size * (l.BS == 1 ? 1 : -1);
                    f.Cash += pl; f.PL += pl; t.PL += pl;
                    l.Qty -= n; qty -= n;
                    if (l.Qty == 0) lots.Remove(l);
                }
            return t;
        }

        object SysTime(SysTimeQueryReqVO q, Session s)
        {
            SysTimeQueryRepVO rep = new SysTimeQueryRepVO();
            SysTimeQueryResult r = rep.Result;
            if (q.EncryptCode != "0" && s.Number != 0 && q.EncryptCode != enc.Encrpt(s.Number).ToString())
            {
                r.RetCode = -1;
                r.RetMessage = "校验码错误，请重新登录！";
                return rep;
            }
            DateTime now = DateTime.Now;
            r.CurrentTime = now.ToString("HH:mm:ss");
            r.CurrentDate = now.ToString("yyyy-MM-dd");
            r.MicroSecond = now.Millisecond;
            r.TradeDay = now.ToString("yyyyMMdd");
            r.TradeSite = tradeSite;
            r.Number = s.Number = rnd.Next(1, 1000000);
            var bc = broadcasts.Where(b => b.Key > q.LastID).ToList();
            r.BroadcastList.M_Broadcast.AddRange(bc.Select(b => new M_Broadcast { BCContent = b.Value }));
            r.LastID = bc.Count > 0 ? bc.Max(b => b.Key) : q.LastID;
            List<Trade> mine = trades.Where(t => t.Order.User == s.User).ToList();
            r.TradeTotal = mine.Count;
            if (q.CurLogon != 1 && mine.Count > q.TradeCount)
            {
                r.NewTrade = 1;
                r.TradeMessageList.M_TradeMessage.AddRange(mine.Skip((int)q.TradeCount).Select(t => new M_TradeMessage { OrderNO = t.Order.No, CommodityID = t.Order.Comm.ID, TradeQuatity = t.Qty }));
            }
            return rep;
        }

        object WeekOrders(WeekOrderQueryReqVO q, User u)
        {
            WeekOrderQueryRepVO rep = new WeekOrderQueryRepVO();
            foreach (Order o in orders.Where(o => o.User == u && o.Stamp > q.UpdateTime && Sel(o.Comm, q.MarketID, q.CommodityID)
                && (q.BuySell == 0 || o.BS == q.BuySell) && (q.OrderNO == 0 || o.No == q.OrderNO)))
                rep.ResultList.WeekOrderList.Add(new WeekOrderInfo { OrderNO = o.No, Time = o.Time, State = o.State, BuySell = o.BS, SettleBasis = o.SB, TraderID = u.ID, FirmID = u.Firm.ID, CustomerID = u.Firm.Customer, CommodityID = o.Comm.ID, OrderPrice = o.Price, OrderQuantity = o.Qty, Balance = o.Balance, WithDrawTime = o.WithDrawTime });
            rep.Result.TotalRecord = rep.ResultList.WeekOrderList.Count;
            rep.Result.UpdateTime = stamp;
            return rep;
        }

        // 成交：LastTradeID 之后的新成交。不按市场筛选：TradeLibrary 自己按市场筛选缓存，并按全部市场推进 LastTradeID
        object TradeQuery(TradeQueryReqVO q, User u)
        {
            TradeQueryRepVO rep = new TradeQueryRepVO();
            foreach (Trade t in trades.Where(t => t.Order.User == u && t.No > q.LastTradeID))
                rep.ResultList.TradeInfoList.Add(new M_TradeInfo { TradeNO = t.No, OrderNO = t.Order.No, TradeTime = t.Time, BuySell = t.Order.BS, SettleBasis = t.Order.SB, TraderID = u.ID, FirmID = u.Firm.ID, CustomerID = u.Firm.Customer, CommodityID = t.Order.Comm.ID, TradePrice = t.Price, TradeQuantity = t.Qty, TransferPL = t.PL, Comm = t.Fee, STradeNO = t.Opp.No });
            rep.Result.TotalRecord = rep.ResultList.TradeInfoList.Count;
            return rep;
        }

        object TradeSum(User u)
        {
            TradeSumQueryRepVO rep = new TradeSumQueryRepVO();
            foreach (var g in trades.Where(t => t.Order.User == u).GroupBy(t => t.Order.Comm))
            {
                var b = g.Where(t => t.Order.BS == 1).ToList();
                var s = g.Where(t => t.Order.BS == 2).ToList();
                rep.ResultList.TradeSumInfoList.Add(new M_TradeSumInfo { CommodityID = g.Key.ID,
                    BuyQty = b.Sum(t => t.Qty), BuyComm = b.Sum(t => t.Fee), BuyAvg = b.Count == 0 ? 0 : b.Sum(t => t.Price * t.Qty) / b.Sum(t => t.Qty),
                    SellQty = s.Sum(t => t.Qty), SellComm = s.Sum(t => t.Fee), SellAvg = s.Count == 0 ? 0 : s.Sum(t => t.Price * t.Qty) / s.Sum(t => t.Qty) });
            }
            return rep;
        }

        object Holdings(HoldingQueryReqVO q, User u)
        {
            HoldingQueryRepVO rep = new HoldingQueryRepVO();
            foreach (var g in lots.Where(l => l.Firm == u.Firm && Sel(l.Comm, q.MarketID, q.CommodityID)).GroupBy(l => l.Comm))
            {
                var b = g.Where(l => l.BS == 1).ToList();
                var s = g.Where(l => l.BS == 2).ToList();
                long bq = b.Sum(l => l.Qty), sq = s.Sum(l => l.Qty);
                double lp = Floating(g), cost = g.Sum(l => Amount(l.Comm, l.Price, l.Qty));
                rep.ResultList.HoldingInfoList.Add(new M_HoldingInfo { CommodityID = g.Key.ID, CustomerID = u.Firm.Customer, BuyHolding = bq, SellHolding = sq, BuyVHolding = Closable(u.Firm, g.Key, 2), SellVHolding = Closable(u.Firm, g.Key, 1),
                    BuyAverage = bq == 0 ? 0 : b.Sum(l => l.Price * l.Qty) / bq, SellAverage = sq == 0 ? 0 : s.Sum(l => l.Price * l.Qty) / sq,
                    Bail = g.Sum(l => Amount(l.Comm, l.Price, l.Qty) * l.Comm.Margin), FloatingLP = lp, NewPriceLP = lp, LPRadio = cost == 0 ? 0 : lp / cost * 100, MarketValue = Amount(g.Key, Last(g.Key), bq + sq) });
            }
            rep.Result.TotalRecord = rep.ResultList.HoldingInfoList.Count;
            return rep;
        }

        // 持仓明细：按藏品、买卖、价格合并
        object HoldingDetail(HoldingDetailReqVO q, User u)
        {
            HoldingDetailRepVO rep = new HoldingDetailRepVO();
            foreach (var g in lots.Where(l => l.Firm == u.Firm && Sel(l.Comm, q.MarketID, q.CommodityID)).GroupBy(l => new { l.Comm, l.BS, l.Price }))
                rep.ResultList.HoldingDetailInfoList.Add(new M_HoldingDetailInfo { CommodityID = g.Key.Comm.ID, CustomerID = u.Firm.Customer, BuySell = g.Key.BS, Price = g.Key.Price,
                    AmountOnOrder = g.Sum(l => l.Qty), Bail = Amount(g.Key.Comm, g.Key.Price, g.Sum(l => l.Qty)) * g.Key.Comm.Margin });
            rep.Result.TotalRecord = rep.ResultList.HoldingDetailInfoList.Count;
            return rep;
        }

        // 行情：由挂单簿取买卖各 5 档，由成交取最新价、最高最低、均价、成交量
        object CommData(CommDataQueryReqVO q)
        {
            CommDataQueryRepVO rep = new CommDataQueryRepVO();
            foreach (Comm c in comms.Where(c => Sel(c, null, q.CommodityID)))
            {
                M_CommData d = new M_CommData { CommodityID = c.ID, CommodityName = c.Name, DeliveryDate = c.Delivery, PrevClear = c.PrevClear };
                var live = orders.Where(o => o.Comm == c && o.State <= 2).ToList();
                var bids = live.Where(o => o.BS == 1).GroupBy(o => o.Price).OrderByDescending(g => g.Key).Take(5).ToList();
                var asks = live.Where(o => o.BS == 2).GroupBy(o => o.Price).OrderBy(g => g.Key).Take(5).ToList();
                for (int i = 0; i < bids.Count; i++)
                {
                    typeof(M_CommData).GetProperty("BPrice" + (i + 1)).SetValue(d, bids[i].Key);
                    typeof(M_CommData).GetProperty("BValue" + (i + 1)).SetValue(d, bids[i].Sum(o => o.Balance));
                }
                for (int i = 0; i < asks.Count; i++)
                {
                    typeof(M_CommData).GetProperty("SPrice" + (i + 1)).SetValue(d, asks[i].Key);
                    typeof(M_CommData).GetProperty("SValue" + (i + 1)).SetValue(d, asks[i].Sum(o => o.Balance));
                }
                d.Bid = d.BPrice1; d.BidVol = d.BValue1; d.Offer = d.SPrice1; d.OfferVol = d.SValue1;
                var done = trades.Where(t => t.Order.Comm == c && t.Order.BS == 1).ToList();
                if (done.Count > 0)
                {
                    d.Last = done.Last().Price;
                    d.High = done.Max(t => t.Price);
                    d.Low = done.Min(t => t.Price);
                    d.VolToday = done.Sum(t => t.Qty);
                    d.Avg = done.Sum(t => t.Price * t.Qty) / d.VolToday;
                    d.Change = d.Last - c.PrevClear;
                    d.Count = done.Count;
                }
                rep.ResultList.CommDataList.Add(d);
            }
            return rep;
        }

        // 商品信息：MarketID 与 CommodityID（不带市场代码）分开返回
        object Commodities(CommodityQueryReqVO q)
        {
            CommodityQueryRepVO rep = new CommodityQueryRepVO();
            foreach (Comm c in comms.Where(c => Sel(c, null, q.CommodityID)))
                rep.ResultList.CommodityList.Add(new M_CommodityInfo { MarketID = c.Market, CommodityID = c.Code, CommodityName = c.Name, DeliveryDate = c.Delivery, VarietyID = c.Variety,
                    CtrtSize = c.Size, Spread = c.Spread, SpreadUp = c.Up, SpreadDown = c.Down, PrevClear = c.PrevClear, MinQty = c.MinQty,
                    MarginType = 1, BMargin = c.Margin, SMargin = c.Margin, CommType = 1, BOpenComm = c.Fee, SOpenComm = c.Fee, BTHHComm = c.Fee, STHHComm = c.Fee, BTTHComm = c.Fee, STTHComm = c.Fee });
            return rep;
        }

        object FirmInfo(Firm f)
        {
            FirmInfoRepVO rep = new FirmInfoRepVO();
            double floating = Floating(lots.Where(l => l.Firm == f));
            FirmInfo fi = new FirmInfo { FirmID = f.ID, FirmName = f.Name, CustomerID = f.Customer, CustomerName = f.CustomerName, InitFund = f.InitFund,
                CurrentBail = Margin(f), OrderFrozenFund = Frozen(f), RealFund = Available(f), Fee = f.Fees, TransferPL = f.PL, HoldingPL = floating, CurrentRight = f.Cash + floating };
            fi.CodeList.M_CodeList.AddRange(f.Codes.Select(c => new Code { M_Code = c }));
            rep.ResultList.FirmInfoList.Add(fi);
            return rep;
        }

        // 对方信息：价格已够成交的对方挂单，按交易商合并
        object OppInfo(OppInfoQueryReqVO q, User u)
        {
            OppInfoQueryRepVO rep = new OppInfoQueryRepVO();
            Comm c = Find(q.CommodityID);
            foreach (var g in orders.Where(o => o.Comm == c && o.BS != q.BuySell && o.State <= 2 && o.User.Firm != u.Firm && (q.BuySell == 1 ? o.Price <= q.Price : o.Price >= q.Price)).GroupBy(o => o.User.Firm))
                rep.ResultList.OppInfoList.Add(new M_OppInfo { Code = g.Key.ID, Type = 2, Qty = g.Sum(o => o.Balance) });
            return rep;
        }
    }
}
