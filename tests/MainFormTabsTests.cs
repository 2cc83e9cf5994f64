/*
 * Exercises the main form's query tabs (withdrawal list, untraded orders, trades, holdings, funds,
 * trader info), plus refresh and keyboard handling, against the trading server started by
 * MainFormEnv. Each test calls Start and places orders straight through Global.TradeLibrary so
 * that they match the resting book described above. It then drives form handlers by name with
 * Call, or sets controls inside UI, and polls with Until because the form's queries finish on
 * background threads. Grid contents are read back as strings with Col. Server-side order state is
 * checked separately through Server, so a grid that merely looks right cannot pass on its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using TradeClientAppSell;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// 主窗体的查询页（撤单、未成交委托、成交、持仓、资金、交易商信息）、刷新与按键。
// 数据：乙交易商挂卖 600001 101×50、102×100、101×30，挂买 99×40；600002 挂卖 51×5；甲交易商原有 600001 买入持仓 100@95
public class MainFormTabsTests : MainFormEnv
{
    /// <summary>
    /// Places an order directly through the library as user 000001 and customer A00101 in market
    /// 01, without using the form. The tests use bs 1 to buy and bs 2 to sell, and pass sb 2 for a
    /// closing transfer. A non-zero RetCode fails the test with the server's message.
    /// </summary>
    static void Order(string comm, short bs, double price, long qty, short sb = 1)
    {
        ResponseVO r = Global.TradeLibrary.Order(new OrderRequestVO { UserID = "000001", CustomerID = "A00101", MarketID = "01", CommodityID = comm, BuySell = bs, SettleBasis = sb, Price = price, Quantity = qty, CloseMode = 1 });
        Assert.True(r.RetCode == 0, r.RetMessage);
    }

    DataGridView G(string name) { return C<DataGridView>(name); }
    /// <summary>
    /// Reads one column from every grid row on the form thread, total rows included. Null or DBNull
    /// cells come back as empty strings, which is why a total row's blank price compares as "".
    /// </summary>
    List<string> Col(string grid, string col) { return UI(() => G(grid).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[col].Value)).ToList()); }
    void Tab(int index) { UI(() => C<TabControl>("tabMain").SelectedIndex = index); }
    void Pick(string combo, string item) { UI(() => C<ComboBox>(combo).SelectedItem = item); }
    /// <summary>
    /// Writes a private instance field of the form by reflection. A misspelled name makes GetField
    /// return null and the call throws.
    /// </summary>
    void Set(string field, object value) { typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value); }
    /// <summary>
    /// Single throws unless exactly one server order has this number, so it also checks that the
    /// number exists.
    /// </summary>
    OrderInfo Server(long orderNo) { return Orders().Single(o => o.OrderNO == orderNo); }

    [Fact]
    public void CancelTab_FilterSelectAllWithdraw_ListRefreshes()
    {
        Start();
        // Buying 60 at 101 takes the two 101 asks (50 + 10), so this order is fully traded. The
        // inline numbers are the order numbers the server assigns after the orders it already
        // holds.
        Order("600001", 1, 101, 60); // 9：全部成交
        // A bid of 100 is below the lowest ask of 101, so this order rests untraded. Order 11
        // likewise bids 50 under the 51 ask.
        Order("600001", 1, 100, 20); // 10：未成交
        Order("600002", 1, 50, 2);   // 11：未成交
        Call("buttonSel_Query");
        Until(() => Col("dgAllOrder", "OrderNo").Count == 3);
        Pick("comboCommodityF2", "600001");
        // The commodity filter drops order 11 and keeps the grid order 9, 10.
        Until(() => Col("dgAllOrder", "OrderNo").SequenceEqual(new[] { "9", "10" }));
        Call("buttonAllF2_Click");
        // Select-all ticks only withdrawable rows, so the fully traded order 9 stays False and
        // only order 10 is ticked.
        Assert.Equal(new[] { "False", "True" }, Col("dgAllOrder", "SelectFlagF2"));
        Call("buttonCancelF2_Click");
        // The status line and the refreshed State column must both change, which shows the list
        // was re-queried after the withdrawal.
        Until(() => Info == "信息提示：撤单成功" && Col("dgAllOrder", "State").SequenceEqual(new[] { "全部成交", "已撤单" }));
        Assert.Contains(dialogs, d => d.Contains("确定要撤销选定的1笔委托吗"));
        // The server agrees with the grid: order 9 keeps its traded state 3, order 10 becomes 4
        // after withdrawal, and order 11, filtered out of view, remains 1.
        Assert.Equal(new short[] { 3, 4, 1 }, new[] { Server(9).State, Server(10).State, Server(11).State });
    }

    [Fact]
    public void WithDrawSelection_OnlyCheckedAndWithdrawable()
    {
        Start();
        Order("600001", 1, 101, 60);
        Order("600001", 1, 100, 20);
        Call("buttonSel_Query");
        Until(() => Col("dgAllOrder", "OrderNo").Count == 2);
        // 选中的是已成交的一笔：不撤
        UI(() => G("dgAllOrder").Rows[0].Cells["SelectFlagF2"].Value = true);
        Call("buttonCancelF2_Click");
        Assert.Contains(dialogs, d => d.Contains("请至少选择一条可撤的委托！"));
        // Order 10 was not ticked and must not have been withdrawn as a side effect.
        Assert.Equal(1, Server(10).State);
        // 只看可撤的
        UI(() => C<RadioButton>("radioCancelF2").Checked = true);
        Until(() => Col("dgAllOrder", "OrderNo").SequenceEqual(new[] { "10" }));
    }

    [Fact]
    public void UnTradedTab_FilteredByCommodityTraderSide()
    {
        Start();
        Order("600001", 1, 100, 20);
        // 600002 has no bids, so a sell at 52 rests untraded. The following buy at 101 is fully
        // traded and lands in dgTradeOrder.
        Order("600002", 2, 52, 3);
        Order("600001", 1, 101, 60);
        Tab(1);
        Until(() => Col("dgUnTrade", "OrderNo").Count == 2 && Col("dgTradeOrder", "OrderNo").Count == 1);
        Assert.Equal(C<TabPage>("TabPageF3"), UI(() => C<ComboBox>("comboCommodityF2").Parent));
        UI(() => C<ComboBox>("comboB_SF3").SelectedIndex = 2);
        // Side index 2 keeps only the sell order. The traded order was a buy, so the second grid
        // empties as well.
        Until(() => Col("dgUnTrade", "CommodityID").SequenceEqual(new[] { "600002" }) && Col("dgTradeOrder", "OrderNo").Count == 0);
        UI(() => C<ComboBox>("comboB_SF3").SelectedIndex = 0);
        Pick("comboCommodityF2", "600001");
        Until(() => Col("dgUnTrade", "CommodityID").SequenceEqual(new[] { "600001" }) && Col("dgTradeOrder", "CommodityID").SequenceEqual(new[] { "600001" }));
        Pick("comboTrancF2", "A00102");
        // Every order belongs to A00101, so filtering on A00102 must empty both grids.
        Until(() => Col("dgUnTrade", "OrderNo").Count == 0 && Col("dgTradeOrder", "OrderNo").Count == 0);
        Tab(0);
        Assert.Equal(C<GroupBox>("groupBoxF2"), UI(() => C<ComboBox>("comboCommodityF2").Parent));
    }

    [Fact]
    public void TradesTab_DetailSumFiltersAndOpponent()
    {
        Start();
        // The 60 fill in two trades, 50 and 10, at the two 101 asks. The later transfer sells 30
        // into the 99 bid.
        Order("600001", 1, 101, 60);    // 成交 50、10
        Order("600002", 1, 51, 3);      // 成交 3
        Order("600001", 2, 99, 30, 2);  // 转让，成交 30
        Tab(2);
        Until(() => Col("dgTrade", "Time").LastOrDefault() == "合计");
        // Trades are listed newest first (30, 3, 10, 50), followed by the total row 93 = 30 + 3 +
        // 10 + 50.
        Assert.Equal(new[] { "30", "3", "10", "50", "93" }, Col("dgTrade", "Qty"));
        Assert.Equal(Color.LightPink, UI(() => G("dgTrade").Rows[4].DefaultCellStyle.BackColor));
        // 合计行：所示各行的笔数、数量、手续费之和，条件改变后按所示各行重算
        Assert.Equal("共4条", Col("dgTrade", "TransactionsCode")[4]);
        // The total row's commission must equal the sum of the four shown commissions, compared to
        // two decimal places.
        Assert.Equal(Col("dgTrade", "Comm").Take(4).Sum(v => double.Parse(v)), double.Parse(Col("dgTrade", "Comm")[4]), 2);
        Pick("comboCommodityF3", "600001");
        // Dropping the 600001 filter's other commodity removes the 3-lot trade, so the total is
        // recomputed to 90.
        Until(() => Col("dgTrade", "Qty").SequenceEqual(new[] { "30", "10", "50", "90" }));
        Pick("comboTrancF3", "A00102");
        Until(() => Col("dgTrade", "Qty").Count == 0);
        Pick("comboTrancF3", "A00101");
        Until(() => Col("dgTrade", "Qty").SequenceEqual(new[] { "30", "10", "50", "90" }));
        UI(() => C<ComboBox>("comboB_S").SelectedIndex = 2);
        // Side index 2 keeps only the 30-lot sell. The total row must follow the filter.
        Until(() => Col("dgTrade", "Qty").SequenceEqual(new[] { "30" }));
        UI(() => C<RadioButton>("radioTradeSum").Checked = true);
        Until(() => UI(() => G("dgTradeSum").Visible) && Col("dgTradeSum", "CommodityID").SequenceEqual(new[] { "600001" }));
        // The summary row reports 60 bought (50 + 10) and 30 sold for 600001.
        Assert.Equal(new[] { "60", "30" }, new[] { Col("dgTradeSum", "BuyQty")[0], Col("dgTradeSum", "SellQty")[0] });
        // 成交行的“详细信息”：该成交及其对手
        UI(() => C<RadioButton>("radioTradeDetail").Checked = true);
        Until(() => UI(() => G("dgTrade").Visible) && Col("dgTrade", "Qty").SequenceEqual(new[] { "30" }));
        // Clicking the Certificate cell of row 0 must open a detail dialog naming that trade
        // number, the counterparty B001 and the sell side.
        int cert = UI(() => G("dgTrade").Columns["Certificate"].Index);
        string tradeNo = Col("dgTrade", "TradeNo")[0];
        Call("dgTrade_CellContentClick", new DataGridViewCellEventArgs(cert, 0));
        Assert.Contains(dialogs, d => d.StartsWith("明细详细信息") && d.Contains(" " + tradeNo + " ") && d.Contains("B001") && d.Contains("卖出"));
    }

    [Fact]
    public void HoldingsTab_SummaryDetailFiltersColoursAndDoubleClick()
    {
        Start();
        Order("600001", 1, 101, 60);
        Order("600002", 1, 51, 3);
        Tab(3);
        // Holdings are summarised per commodity with a total row last. 600001 shows 160, the
        // original 100 plus the 60 just bought.
        Until(() => Col("dgHoldingCollect", "CommodityID").SequenceEqual(new[] { "600001", "600002", "合计" }));
        Assert.Equal(new[] { "160", "3" }, Col("dgHoldingCollect", "BuyHolding").Take(2));
        // 合计行：笔数，持仓、保证金、盈亏、市值之和
        Assert.Equal("共2条", Col("dgHoldingCollect", "TransactionsCode")[2]);
        // Each of these total-row columns must equal the sum of the two data rows, compared to two
        // decimal places.
        foreach (string c in new[] { "GoodsQty", "Margin", "NewPriceLP", "MarketValue" })
            Assert.Equal(Col("dgHoldingCollect", c).Take(2).Sum(v => double.Parse(v)), double.Parse(Col("dgHoldingCollect", c)[2]), 2);
        // 盈亏比例不小于 0 为红，否则为蓝
        Assert.All(Enumerable.Range(0, 2), i => Assert.Equal(Global.PercentToDouble(Col("dgHoldingCollect", "LPRatio")[i]) >= 0 ? Color.Red : Color.Blue,
            UI(() => G("dgHoldingCollect").Rows[i].DefaultCellStyle.ForeColor)));
        // 双击买入持仓：下单区为该藏品的卖出转让，数量为可转让量
        int col = UI(() => G("dgHoldingCollect").Columns["BuyHolding"].Index);
        // Double-clicking row 1 (600002) in the BuyHolding column must prefill a sell, close order
        // for that commodity, with the quantity set to the 3 held.
        Call("dgHoldingCollect_CellDoubleClick", new DataGridViewCellEventArgs(col, 1));
        Assert.Equal(new object[] { "600002 紫砂壶", true, true, 3m }, UI(() => new object[] { C<ComboBox>("comboCommodity").Text, C<RadioButton>("radioS").Checked, C<RadioButton>("radioL").Checked, C<NumericUpDown>("numericQty").Value }));
        Pick("comboCommodityF4", "600001");
        Until(() => Col("dgHoldingCollect", "CommodityID").SequenceEqual(new[] { "600001" }));
        UI(() => C<RadioButton>("radioHdDetail").Checked = true);
        // The detail view lists the original holding at 95 and the new one at 101, plus a total
        // row whose price is blank.
        Until(() => UI(() => G("dgHoldingDetail").Visible) && Col("dgHoldingDetail", "Price").SequenceEqual(new[] { "95", "101", "" }));
        Assert.Equal(new[] { "100", "60", "160" }, Col("dgHoldingDetail", "Cur_Open"));
        UI(() => C<ComboBox>("comboB_SF5").SelectedIndex = 2);
        // All holdings are buys, so side index 2 leaves no rows, and no total row either.
        Until(() => Col("dgHoldingDetail", "Price").Count == 0);
    }

    [Fact]
    public void HoldingsDetail_RefilterKeepsOneTotal()
    {
        Start();
        Order("600001", 1, 101, 20);
        Tab(3);
        UI(() => C<RadioButton>("radioHdDetail").Checked = true);
        // The pre-existing 100 plus the 20 just bought give the 120 total.
        Until(() => G("dgHoldingDetail").Visible && Col("dgHoldingDetail", "Cur_Open").SequenceEqual(new[] { "100", "20", "120" }));
        for (int i = 0; i < 2; i++)
        {
            // 新加的合计行被提交（如表格离开该行时）后，按藏品过滤时它不在视图中
            UI(() =>
            {
                ((System.Data.DataView)G("dgHoldingDetail").DataSource)[2].EndEdit();
                C<ComboBox>("comboCommodityF4").SelectedItem = "600001";
                C<ComboBox>("comboCommodityF4").SelectedItem = "全部";
            });
            Assert.Equal(new[] { "100", "20", "120" }, Col("dgHoldingDetail", "Cur_Open"));
        }
    }

    [Fact]
    public void TotalRows_CurrentCellLeavesTotal_OneGridRowPerViewRow()
    {
        Start();
        Order("600001", 1, 101, 20);
        Order("600001", 1, 101, 10);
        Order("600002", 1, 51, 3);
        // 当前单元格从合计行移到数据行（Mono 的表格此时提交 AddNew 加入的合计行）：表格行数仍与视图行数相同
        Func<string, int[]> leaveTotal = name => UI(() =>
        {
            DataGridView g = G(name);
            int[] extra = new int[2];
            for (int i = 0; i < 2; i++)
            {
                g.CurrentCell = g[1, g.RowCount - 1];
                g.CurrentCell = g[1, 0];
                extra[i] = g.RowCount - g.BindingContext[g.DataSource, g.DataMember].Count;
            }
            return extra;
        });
        Tab(3);
        Until(() => Col("dgHoldingCollect", "CommodityID").LastOrDefault() == "合计");
        Assert.Equal(new[] { 0, 0 }, leaveTotal("dgHoldingCollect"));
        UI(() => C<RadioButton>("radioHdDetail").Checked = true);
        Until(() => G("dgHoldingDetail").Visible && Col("dgHoldingDetail", "CommodityID").LastOrDefault() == "合计");
        Assert.Equal(new[] { 0, 0 }, leaveTotal("dgHoldingDetail"));
        Tab(2);
        Until(() => Col("dgTrade", "Time").LastOrDefault() == "合计");
        Assert.Equal(new[] { 0, 0 }, leaveTotal("dgTrade"));
    }

    [Fact]
    public void FundsTab_QueryAndTransferPage()
    {
        Start();
        Tab(4);
        // Reads the frozen-funds value from the funds list, or null before that row exists.
        Func<string> frozen = () => UI(() => C<ListView>("lstVFunds").Items.Cast<ListViewItem>().Where(i => i.Text == "委托冻结资金").Select(i => i.SubItems[1].Text).FirstOrDefault());
        Until(() => frozen() == "0.00");
        Order("600001", 1, 100, 20);
        Call("buttonSel_Query");
        // Freezing is price × quantity × (margin 0.2 + fee 0.003): 100 × 20 × 0.203 = 406, shown
        // as 406.00.
        Until(() => frozen() == (100 * 20 * 0.203).ToString("N2"));
        string url = "http://127.0.0.1:" + Port + "/money/main.jsp";
        // Points the transfer address at this test's own server before the click, so the opened
        // page can be fetched below.
        Global.HTConfig["AddressTransfer"] = url;
        Call("buttonFundsTransfer_Click");
        Until(() => dialogs.Any(d => d.StartsWith("资金划转")));
        // The dialog only proves that a window opened. Downloading the same URL checks that the
        // page it points to exists.
        Assert.Contains("银行转账", new WebClient { Encoding = System.Text.Encoding.UTF8 }.DownloadString(url));
    }

    [Fact]
    public void Keys_F2ToF8SelectTabs_InvestorShown()
    {
        Start();
        // F2 through F8 must select tab indexes 0 through 6 in that order.
        Keys[] keys = { Keys.F2, Keys.F3, Keys.F4, Keys.F5, Keys.F6, Keys.F7, Keys.F8 };
        for (int i = 0; i < keys.Length; i++)
        {
            Call("MainForm_KeyUp", new KeyEventArgs(keys[i]));
            Assert.Equal(i, UI(() => C<TabControl>("tabMain").SelectedIndex));
        }
        Until(() => C<ListView>("listVInvestor").Items.Cast<ListViewItem>().Any(i => i.Text == "姓名" && i.SubItems[1].Text == "张三"));
    }

    [Fact]
    public void EnterAndArrows_MoveThroughOrderPanel()
    {
        Start();
        Entry("600001", 100, 10);
        // Returns the first of these order-panel controls that has focus, or null if none has it.
        Func<string> focused = () => UI(() => new[] { "comboCommodity", "radioB", "numericPrice", "numericQty", "buttonOrder", "buttonAddPre" }.FirstOrDefault(n => C<Control>(n).Focused));
        // Calls ProcessCmdKey with an empty Message. It returns true only when the form moved
        // focus itself.
        Func<Keys, bool> arrow = k => UI(() => (bool)typeof(MainForm).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new Message(), k }));
        UI(() => C<NumericUpDown>("numericPrice").Focus());
        Until(() => focused() == "numericPrice");
        Call("MainForm_KeyUp", new KeyEventArgs(Keys.Return));
        // Return moves focus from price to quantity.
        Assert.Equal("numericQty", focused());
        Assert.True(arrow(Keys.Down));
        Assert.Equal("buttonOrder", focused());
        Assert.True(arrow(Keys.Right));
        Assert.Equal("buttonAddPre", focused());
        // Down, Right and Up walk through the panel from quantity to the order button, then the
        // add-pre-order button, then back to quantity.
        Assert.True(arrow(Keys.Up));
        Assert.Equal("numericQty", focused());
        // 光标没有移动的键照常交给控件
        Assert.False(arrow(Keys.Left));
        Assert.Equal("numericQty", focused());
    }

    [Fact]
    public void Refresh_MenuAfterIdleAndAfterOrder()
    {
        Start();
        Order("600001", 1, 100, 20);
        Set("IdleRefreshButton", 0);
        Call("ToolStripMenuItem_Click");
        Assert.Empty(Col("dgAllOrder", "OrderNo"));
        Set("IdleRefreshButton", 6);
        Call("ToolStripMenuItem_Click");
        Until(() => Col("dgAllOrder", "OrderNo").Count == 1);
        // 下单成功后当前页重新查询
        Entry("600001", 99.5m, 10);
        // A successful order placed through the form re-queries the current tab, so the count
        // rises from 1 to 2.
        Call("buttonOrder_Click");
        Until(() => Info == "信息提示：成功委托" && Col("dgAllOrder", "OrderNo").Count == 2);
    }
}
