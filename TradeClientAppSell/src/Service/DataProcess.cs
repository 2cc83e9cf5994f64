/*
 * Wraps the shared trade library for the user interface. Each query sends a request through
 * Global.TradeLibrary and treats a null result list as empty. The rows are copied into a one-table
 * DataSet, which NewTable builds with fixed column names and types. QueryCommodityInfo fills three
 * caches keyed by commodity ID, and the holding-detail, trade and order tables take names and
 * markets from these caches. If commodity info has not been queried first, those columns come out
 * empty or unset. CalculatLargestTradeNum turns holdings or available funds into a quantity,
 * rounded down to the minimum lot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell.Service
{
    /// <summary>
    /// 数据处理：通过交易库查询，查询结果转为界面绑定的 DataSet（表名、列名见各方法）
    /// </summary>
    public class DataProcess
    {
        /// <summary>藏品代码 -> 藏品名称，由 QueryCommodityInfo 填充</summary>
        public Hashtable ht_CommodityInfo = new Hashtable();
        //藏品代码 -> 市场代码（持仓明细不带市场）
        private Hashtable htMarket = new Hashtable();
        //藏品代码 -> 最近查到的藏品信息（查询失败时用）
        private Hashtable htCommodityInfoVO = new Hashtable();
        //委托状态，下标为 State
        private static readonly string[] StateStrArr = { "", "未成交", "部分成交", "全部成交", "已撤单", "部分成交部分撤单" };
        /// <summary>
        /// These are one-letter aliases for the column types that fill the alternating name/type
        /// lists passed to NewTable.
        /// </summary>
        private static readonly Type S = typeof(string), I = typeof(int), L = typeof(long), D = typeof(double);

        #region 委托、资金、投资人
        /// <summary>
        /// The request passes through unchanged, so the caller must fill UserID and every other
        /// field.
        /// </summary>
        public ResponseVO Order(OrderRequestVO orderRequestVO)
        {
            return Global.TradeLibrary.Order(orderRequestVO);
        }

        /// <summary>
        /// The account comes from Global.UserID, which is set at startup before the main form
        /// exists.
        /// </summary>
        public FirmInfoResponseVO QueryFundsInfo()
        {
            return Global.TradeLibrary.GetFirmInfo(Global.UserID);
        }

        public InvestorInfoResponseVO GetInvestorInfo()
        {
            return Global.TradeLibrary.GetInvestorInfo(Global.UserID);
        }
        #endregion

        #region 藏品信息、行情
        /// <summary>
        /// 查询藏品信息，返回的藏品都记入 ht_CommodityInfo；commodityID 为空时查询全部藏品并返回 null；
        /// 查询失败（如服务器没有应答）时返回最近查到的该藏品信息
        /// </summary>
        public CommodityInfo QueryCommodityInfo(string marketID, string commodityID)
        {
            // When commodityID is null or empty, no returned entry matches it, so result stays
            // null even though every commodity is cached.
            CommodityQueryRequestVO req = new CommodityQueryRequestVO { UserID = Global.UserID, MarketID = marketID, CommodityID = commodityID };
            CommodityQueryResponseVO response = Global.TradeLibrary.CommodityQuery(req);
            CommodityInfo result = null;
            foreach (CommodityInfo info in response.CommodityInfoList ?? new List<CommodityInfo>())
            {
                ht_CommodityInfo[info.CommodityID] = info.CommodityName;
                htMarket[info.CommodityID] = info.MarketID;
                htCommodityInfoVO[info.CommodityID] = info;
                if (info.CommodityID == commodityID)
                    result = info;
            }
            // The lookup uses "" when commodityID is null, because a Hashtable indexer throws on a
            // null key. On failure, the result is the entry cached by an earlier successful query.
            // For example, if "A1" was found before and this call fails, the old A1 info is
            // returned; if "A1" was never seen, the result is null.
            return response.RetCode != 0 ? (CommodityInfo)htCommodityInfoVO[commodityID ?? ""] : result;
        }

        /// <summary>
        /// 查询藏品行情，无行情时返回空行情
        /// </summary>
        public CommData QueryGNCommodityInfo(string marketID, string commodityID)
        {
            CommDataQueryRequestVO req = new CommDataQueryRequestVO { UserID = Global.UserID, MarketID = marketID, CommodityID = commodityID };
            List<CommData> list = Global.TradeLibrary.CommDataQuery(req).CommDataList;
            // A new CommData has zero for every number and null for every string. Callers
            // therefore get an empty quote, never null.
            return list != null && list.Count > 0 ? list[0] : new CommData();
        }
        #endregion

        #region 最大可交易量
        /// <summary>
        /// 最大可交易量：转让为可转让持仓；订立为可用资金按保证金和手续费可买的数量；按最小变动数量取整
        /// </summary>
        public int CalculatLargestTradeNum(CommodityInfo commodityInfo, double price, short B_SType, short O_LType, int prevClear, string marketID, string customerID)
        {
            double num = 0;
            // O_LType 2 takes the transfer branch; every other value is treated as opening.
            if (O_LType == 2)
            {
                //该交易商代码下的持仓：卖出转让买入持仓，买入转让卖出持仓
                HoldingQueryRequestVO req = new HoldingQueryRequestVO { UserID = Global.UserID, MarketID = marketID, CommodityID = commodityInfo.CommodityID };
                foreach (HoldingInfo h in Global.TradeLibrary.HoldingQuery(req).HoldingInfoList ?? new List<HoldingInfo>())
                {
                    // The customer ID is matched as a prefix, so an empty customerID counts every
                    // holding row, and a null one throws ArgumentNullException. Any B_SType other
                    // than 2 adds sell-side transferable holdings.
                    if (h.CustomerID.StartsWith(customerID))
                        num += B_SType == 2 ? h.BuyVHolding : h.SellVHolding;
                }
            }
            else
            {
                //无价格时按昨结算价计算
                double p = price > 0 ? price : prevClear;
                double margin = B_SType == 1 ? commodityInfo.BMargin : commodityInfo.SMargin;
                double comm = B_SType == 1 ? commodityInfo.BOpenComm : commodityInfo.SOpenComm;
                //保证金、手续费类型 1 为比例，其它为每单位金额
                double cost = (commodityInfo.MarginType == 1 ? p * commodityInfo.CtrtSize * margin : margin)
                    + (commodityInfo.CommType == 1 ? p * commodityInfo.CtrtSize * comm : comm);
                // If cost is zero or negative, num stays 0 and no division takes place.
                if (cost > 0)
                    num = Math.Floor(Global.TradeLibrary.GetFirmFunds(Global.UserID).RealFunds / cost);
            }
            int tradeNum = (int)num;
            // Continuing the example, MinQty 10 turns 95 into 95 - 5 = 90. A MinQty of 0 or less
            // leaves the quantity unrounded.
            return commodityInfo.MinQty > 0 ? tradeNum - tradeNum % commodityInfo.MinQty : tradeNum;
        }
        #endregion

        #region 持仓
        /// <summary>
        /// 持仓汇总，表 Holding
        /// </summary>
        public DataSet QueryHoldingInfo(HoldingQueryRequestVO holdingQueryRequestVO)
        {
            // Columns are declared in the same order as the values in the Rows.Add call below; the
            // order must match, because rows are added by position.
            DataTable table = NewTable("Holding", "CommodityID", S, "TransactionsCode", S, "BuyHolding", I, "BuyAvg", D, "SellHolding", I, "SellAvg", D,
                "BuyVHolding", I, "SellVHolding", I, "GoodsQty", I, "Margin", D, "FloatingLP", D, "NewPriceLP", D, "LPRatio", S, "MarketValue", D, "Market", S);
            foreach (HoldingInfo h in Global.TradeLibrary.HoldingQuery(holdingQueryRequestVO).HoldingInfoList ?? new List<HoldingInfo>())
            {
                // TransactionsCode holds the CustomerID. LPRatio becomes text with two decimals
                // and a percent sign, so 3.456 is shown as "3.46%".
                table.Rows.Add(h.CommodityID, h.CustomerID, h.BuyHolding, h.BuyAverage, h.SellHolding, h.SellAverage, h.BuyVHolding, h.SellVHolding,
                    h.GOQuantity, h.Bail, h.FloatingLP, h.NewPriceLP, h.LPRadio.ToString("0.00") + "%", h.MarketValue, h.MarketID);
            }
            // NewTable created a separate DataSet for this table, and that DataSet is what is
            // returned here.
            return table.DataSet;
        }

        /// <summary>
        /// 持仓明细，表 HoldingDetail
        /// </summary>
        public DataSet QueryHoldingDetailInfo(HoldingDetailRequestVO holdingDetailRequestVO)
        {
            DataTable table = NewTable("HoldingDetail", "CommodityID", S, "TransactionsCode", S, "CommodityName", S, "B_S", S, "Price", D,
                "Cur_Open", I, "GoodsQty", I, "Margin", D, "Market", S);
            foreach (HoldingDetailInfo h in Global.TradeLibrary.HoldPtByPrice(holdingDetailRequestVO).HoldingDetailInfoList ?? new List<HoldingDetailInfo>())
            {
                // The name and market come from the caches that QueryCommodityInfo fills. An
                // uncached commodity gets an empty name and no market. Cur_Open shows
                // AmountOnOrder.
                table.Rows.Add(h.CommodityID, h.CustomerID, CommodityName(h.CommodityID), Global.BuySellStrArr[h.BuySell], h.Price,
                    h.AmountOnOrder, h.GOQuantity, h.Bail, htMarket[h.CommodityID]);
            }
            return table.DataSet;
        }
        #endregion

        #region 成交
        /// <summary>
        /// 成交明细，表 Trade
        /// </summary>
        public DataSet QueryTradeInfo(TradeQueryRequestVO tradeQueryRequestVO)
        {
            DataTable table = NewTable("Trade", "TradeNo", L, "Time", S, "OrderNo", L, "TransactionsCode", S, "CommodityID", S, "CommodityName", S,
                "B_S", S, "O_L", S, "Price", D, "Qty", I, "Liqpl", D, "Comm", D, "TransferPrice", D);
            foreach (TradeInfo t in Global.TradeLibrary.TradeQuery(tradeQueryRequestVO).TradeInfoList ?? new List<TradeInfo>())
            {
                // TransactionsCode takes CustomerID, O_L takes the SettleBasis text, and Liqpl
                // takes TransferPL.
                table.Rows.Add(t.TradeNO, t.TradeTime, t.OrderNO, t.CustomerID, t.CommodityID, CommodityName(t.CommodityID), Global.BuySellStrArr[t.BuySell],
                    Global.SettleBasisStrArr[t.SettleBasis], t.TradePrice, t.TradeQuantity, t.TransferPL, t.Comm, t.TransferPrice);
            }
            return table.DataSet;
        }

        /// <summary>
        /// 成交汇总，表 TradeSum
        /// </summary>
        public DataSet QuerySumTradeInfo(TradeSumQueryRequestVO tradeSumQueryRequestVO)
        {
            DataTable table = NewTable("TradeSum", "CommodityID", S, "CommodityName", S, "BuyQty", I, "BuyAvg", D, "BuyComm", D, "SellQty", I, "SellAvg", D, "SellComm", D);
            foreach (TradeSumInfo t in Global.TradeLibrary.TradeSumQuery(tradeSumQueryRequestVO).TradeSumInfoList ?? new List<TradeSumInfo>())
            {
                // Only the commodity name is looked up; every other value is copied straight from
                // the summary row.
                table.Rows.Add(t.CommodityID, CommodityName(t.CommodityID), t.BuyQty, t.BuyAvg, t.BuyComm, t.SellQty, t.SellAvg, t.SellComm);
            }
            return table.DataSet;
        }
        #endregion

        #region 委托
        /// <summary>
        /// 全部委托（撤单页），表 AllOrder
        /// </summary>
        public DataSet QueryAllOrderInfo(OrderQueryRequestVO orderQueryRequestVO)
        {
            // Uses the same columns and row layout as the two tables in QueryOrderInfo.
            DataTable table = OrderTable("AllOrder");
            foreach (OrderInfo o in Global.TradeLibrary.AllOrderQuery(orderQueryRequestVO).OrderInfoList ?? new List<OrderInfo>())
            {
                table.Rows.Add(OrderRow(o));
            }
            return table.DataSet;
        }

        /// <summary>
        /// 未成交委托页：[0] 表 Order 为未成交委托（状态 1、2），[1] 表 TradeOrder 为已有成交的委托
        /// </summary>
        public DataSet[] QueryOrderInfo(OrderQueryRequestVO orderQueryRequestVO)
        {
            DataTable unTrade = OrderTable("Order"), trade = OrderTable("TradeOrder");
            foreach (OrderInfo o in Global.TradeLibrary.AllOrderQuery(orderQueryRequestVO).OrderInfoList ?? new List<OrderInfo>())
            {
                // The two tests are independent, so one order can land in both tables. For
                // example, an order of 10 with Balance 4 and State 2 is still open and has traded
                // 6.
                if (o.State == 1 || o.State == 2)
                    unTrade.Rows.Add(OrderRow(o));
                if (o.OrderQuantity > o.Balance)
                    trade.Rows.Add(OrderRow(o));
            }
            // Each table lives in its own DataSet, one for each array element.
            return new DataSet[] { unTrade.DataSet, trade.DataSet };
        }

        private static DataTable OrderTable(string tableName)
        {
            // The column order here must match the value order built in OrderRow.
            return NewTable(tableName, "OrderNo", L, "Time", S, "TransactionsCode", S, "CommodityID", S, "CommodityName", S, "B_S", S, "O_L", S,
                "Price", D, "Qty", I, "TradeQty", I, "Balance", I, "State", S, "WithDrawTime", S);
        }

        private object[] OrderRow(OrderInfo o)
        {
            // TradeQty is OrderQuantity minus Balance. A State outside 1 to 5, including 0, is
            // shown as its number, so State 7 shows "7".
            return new object[] { o.OrderNO, o.Time, o.CustomerID, o.CommodityID, CommodityName(o.CommodityID), Global.BuySellStrArr[o.BuySell],
                Global.SettleBasisStrArr[o.SettleBasis], o.OrderPrice, o.OrderQuantity, o.OrderQuantity - o.Balance, o.Balance,
                o.State > 0 && o.State < StateStrArr.Length ? StateStrArr[o.State] : o.State.ToString(), o.WithDrawTime };
        }
        #endregion

        #region 内部方法
        private string CommodityName(string commodityID)
        {
            // A missing entry casts to a null string, and it is returned as empty.
            return (string)ht_CommodityInfo[commodityID] ?? string.Empty;
        }

        /// <summary>
        /// 新建 DataSet 中的表，参数为列名、类型交替
        /// </summary>
        private static DataTable NewTable(string tableName, params object[] columns)
        {
            // A new DataSet is created per table, so callers can reach it through table.DataSet.
            DataTable table = new DataSet().Tables.Add(tableName);
            // The columns argument holds name/type pairs. A list of odd length throws
            // IndexOutOfRangeException on its last name.
            for (int i = 0; i < columns.Length; i += 2)
                table.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            return table;
        }
        #endregion
    }
}
