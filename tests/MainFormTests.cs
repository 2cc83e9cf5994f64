/*
 * Provides MainFormEnv, the base fixture that starts the client main form the way the program does
 * against the test trading server, and MainFormTests, which cover the markets and commodity lists,
 * the quote panel, order entry and its validation, and pre-orders. Start copies the shipped data
 * files into the working directory, can seed pre-orders, sets the globals and logs on. It then
 * runs the form on its own STA thread with a timer that answers every other visible form and
 * records its text. Helpers marshal through Invoke, and Until polls for up to about fifteen
 * seconds. Dispose waits until thread-pool use drops back to the level measured when the fixture
 * was created, then closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using TradeClientAppSell;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// 客户端主窗体按 Program 的方式对交易服务器替身启动：窗体在自己的 STA 线程上运行，
// 处理程序在窗体线程上调用；弹出的确认框、提示框由窗体线程上的定时器按“确定”关闭并记下其文字
public class MainFormEnv : TestEnv
{
    /// <summary>
    /// Data files and resources are taken from the test binary directory.
    /// </summary>
    static readonly string AppDir = BinDir;
    protected MainForm form;
    Thread ui;
    /// <summary>
    /// Texts of every dialog the timer closed, in order. The timer adds to it under a lock from the
    /// form thread.
    /// </summary>
    protected readonly List<string> dialogs = new List<string>();
    /// <summary>文字含此串的对话框按“否/取消”关闭</summary>
    protected string decline;

    /// <summary>
    /// Thread-pool threads already in use when the fixture is built, so that Idle waits only for
    /// work started later.
    /// </summary>
    readonly int busy = Busy();

    protected MainForm Start(Action<XmlDataSet> seed = null)
    {
        // Overwriting the copies lets each test start from the shipped data, whatever earlier
        // tests saved.
        foreach (string f in new[] { "ItemInfo.xml", "PreDelegate.xml", "PreDelegate.xsd", "Commodity.xml", "Commodity.xsd", "Transactions.xml", "Transactions.xsd" })
            File.Copy(Path.Combine(AppDir, f), f, true);
        // Seeding happens before the form exists, so the form loads the seeded pre-orders at
        // startup.
        if (seed != null) seed(new XmlDataSet("PreDelegate.xml"));
        Global.M_ResourceManager = ResourceManager.CreateFileBasedResourceManager("Zenvovel.ch", AppDir, null);
        Global.HTConfig = new PluginInterface.Configuration().getSection("Trade");
        Global.TradeLibrary = Logon();
        Global.UserID = "000001";
        Global.Password = "11111111";
        Global.TradeLibrary.CheckUser(Global.UserID);
        ManualResetEvent shown = new ManualResetEvent(false);
        ui = new Thread(() =>
        {
            form = new MainForm();
            // A modal dialog runs its own message loop, so this form-thread timer keeps ticking
            // and can answer dialogs that block a handler.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x != form && x.Visible).ToList())
                {
                    // Joins the dialog title with its direct child controls' texts so that tests
                    // can match message text.
                    string text = d.Text + " " + string.Join(" ", d.Controls.Cast<Control>().Select(c => c.Text));
                    lock (dialogs) dialogs.Add(text);
                    // Dialogs whose text contains decline are answered with their cancel button.
                    // Others use the accept button, or are closed when they have none.
                    if (decline != null && text.Contains(decline)) d.CancelButton.PerformClick();
                    else if (d.AcceptButton != null) d.AcceptButton.PerformClick(); else d.Close();
                }
            };
            // The timer starts only once the form is shown, and the same event releases Start.
            form.Shown += delegate { closer.Start(); shown.Set(); };
            Application.Run(form);
        });
        // Windows Forms needs an STA thread.
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(shown.WaitOne(30000));
        // Startup is complete once the loading label is hidden, commodities are loaded and the
        // first quote label has text.
        Until(() => !C<Label>("MessageInfo").Visible && C<ComboBox>("comboCommodity").Items.Count > 0 && C<Label>("labelSP1").Text.Length > 0);
        return form;
    }

    /// <summary>
    /// In-use worker threads are computed as max minus available. I/O counts are ignored.
    /// </summary>
    static int Busy()
    {
        int max, avail, io;
        ThreadPool.GetMaxThreads(out max, out io);
        ThreadPool.GetAvailableThreads(out avail, out io);
        return max - avail;
    }

    public override void Dispose()
    {
        if (form != null)
        {
            // 等窗体的后台查询做完再关闭（否则其 Invoke 落在已关闭的窗体上）
            Idle();
            // Close must run on the form thread. It ends Application.Run, and with it the ui
            // thread.
            form.Invoke((Action)form.Close);
            ui.Join(10000);
        }
        base.Dispose();
    }

    /// <summary>等窗体的后台查询做完</summary>
    protected void Idle()
    {
        // Gives up after 100 × 100 ms, roughly ten seconds.
        for (int i = 0; i < 100 && Busy() > busy; i++) Thread.Sleep(100);
    }

    /// <summary>
    /// Reads a control field by reflection without marshalling. Callers wrap any access to control
    /// state in UI.
    /// </summary>
    protected T C<T>(string name) { return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form); }
    /// <summary>
    /// Invoke blocks until the delegate has run on the form thread and returns its result.
    /// </summary>
    protected T UI<T>(Func<T> f) { return (T)form.Invoke(f); }
    protected void UI(Action a) { form.Invoke(a); }
    protected void Call(string handler, object e = null)
    {
        // Handlers get the form as sender and e, or EventArgs.Empty. Exceptions they throw surface
        // wrapped in TargetInvocationException.
        UI(() => typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new[] { form, e ?? EventArgs.Empty }));
    }
    protected void Until(Func<bool> cond)
    {
        // Polls up to 150 times at 100 ms. The final assertion then reports the condition's state
        // after the wait.
        for (int i = 0; i < 150 && !UI(cond); i++) Thread.Sleep(100);
        Assert.True(UI(cond));
    }
    protected string Info { get { return UI(() => C<ToolStripStatusLabel>("info").Text); } }

    protected void Entry(string commodity, decimal price, decimal qty, bool buy = true, bool open = true)
    {
        UI(() =>
        {
            ComboBox cb = C<ComboBox>("comboCommodity");
            // FindString selects the first item starting with the code, for example "600001 ...".
            // An unknown code yields -1, which clears the selection.
            cb.SelectedIndex = cb.FindString(commodity);
            C<RadioButton>(buy ? "radioB" : "radioS").Checked = true;
            C<RadioButton>(open ? "radioO" : "radioL").Checked = true;
            C<NumericUpDown>("numericPrice").Value = price;
            C<NumericUpDown>("numericQty").Value = qty;
        });
    }

    protected List<OrderInfo> Orders()
    {
        // A missing order list is treated as empty.
        return Global.TradeLibrary.AllOrderQuery(new OrderQueryRequestVO { UserID = "000001" }).OrderInfoList ?? new List<OrderInfo>();
    }

    protected DataGridView Pre { get { return C<DataGridView>("dgPreDelegate"); } }
    /// <summary>
    /// Builds "TransactionsCode:ID" per row, for example "A00101:1". The total row reads "合计:".
    /// </summary>
    protected List<string> PreIDs() { return UI(() => Pre.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["TransactionsCode"].Value + ":" + r.Cells[1].Value).ToList()); }

    protected void AddPre(string commodity, decimal price, decimal qty)
    {
        int n = UI(() => Pre.Rows.Count);
        Entry(commodity, price, qty);
        Call("buttonAddPre_Click");
        // Waits for both the status text and a new row, so a stale success message is not enough.
        Until(() => Info == "信息提示：添加预埋委托成功！" && Pre.Rows.Count > n);
    }
}

public class MainFormTests : MainFormEnv
{
    [Fact]
    public void Start_ShowsMarketsCommoditiesUserAndClock()
    {
        Start();
        // The market combo holds AddValue items, and their Display text is compared.
        Assert.Equal(new[] { "现货一部", "现货二部" }, UI(() => C<ComboBox>("comboMarKet").Items.Cast<AddValue>().Select(a => a.Display).ToArray()));
        Assert.Equal(new[] { "600001 青花瓷盘", "600002 紫砂壶" }, UI(() => C<ComboBox>("comboCommodity").Items.Cast<string>().ToArray()));
        Assert.Equal("用户：000001", UI(() => C<ToolStripStatusLabel>("user").Text));
        Assert.Equal("A001", UI(() => C<TextBox>("tbTranc").Text));
        Until(() => C<ToolStripStatusLabel>("time").Text.Length > 0);
        // 换到二部：藏品为二部的
        UI(() => C<ComboBox>("comboMarKet").SelectedIndex = 1);
        // Switching market replaces the commodity list with that market's commodities.
        Assert.Equal(new[] { "700001 邮票小版张" }, UI(() => C<ComboBox>("comboCommodity").Items.Cast<string>().ToArray()));
    }

    [Fact]
    public void SelectCommodity_FillsQuotePanel()
    {
        Start();
        UI(() => C<ComboBox>("comboCommodity").SelectedIndex = 1);
        Until(() => C<Label>("labelGNInfo").Text == "600002 紫砂壶");
        // 600002 has an ask of 51 × 5 and no bid, so the best-bid label stays empty.
        Until(() => C<Label>("labelSP1").Text == "51");
        Assert.Equal("5", UI(() => C<Label>("labelSV1").Text));
        Assert.Equal("", UI(() => C<Label>("labelBP1").Text));
        Assert.Equal("55", UI(() => C<Label>("labelLimitUpV").Text));
        Assert.Equal("45", UI(() => C<Label>("labelLimitDownV").Text));
    }

    [Theory]
    [InlineData(true, true, 100, 1, 1)]
    [InlineData(false, false, 105, 2, 2)]
    public void Order_ConfirmedAndPlaced(bool buy, bool open, double price, short buySell, short settle)
    {
        Start();
        // The first case is buy/open and expects codes 1, 1. The second is sell/close and expects
        // 2, 2.
        Entry("600001", (decimal)price, 20, buy, open);
        Call("buttonOrder_Click");
        Until(() => Info == "信息提示：成功委托");
        Assert.Contains(dialogs, d => d.Contains("藏品代码：600001") && d.Contains("确定下委托单吗"));
        // Filtering on FirmID A001 skips orders that the server already holds for other firms.
        OrderInfo o = Orders().Single(x => x.FirmID == "A001");
        Assert.Equal(new object[] { "A00101", buySell, settle, price, 20L }, new object[] { o.CustomerID, o.BuySell, o.SettleBasis, o.OrderPrice, o.OrderQuantity });
    }

    [Theory]
    [InlineData(100.3, 10, "信息提示：价格不符合要求！藏品价格最小变动价位为【0.5】")]
    [InlineData(100, 0, "信息提示：数量不能为０！")]
    [InlineData(100, 15, "信息提示：数量不符合要求！藏品最小变动数量为【10】")]
    public void Order_TickZeroOrMinQty_Refused(double price, int qty, string message)
    {
        Start();
        Entry("600001", (decimal)price, qty);
        Call("buttonOrder_Click");
        Until(() => Info == message && C<Button>("buttonOrder").Enabled);
        Assert.Empty(Orders().Where(o => o.FirmID == "A001"));
    }

    [Fact]
    public void QuotePanel_OnlySelectedCommodityOfItsMarket()
    {
        Start();
        string[] expected = { "700001 邮票小版张", "20.5", "最小变动：0.01" };
        Func<string[]> panel = () => UI(() => new[] { C<Label>("labelGNInfo").Text, C<Label>("labelSP1").Text, C<Label>("labelSpread").Text });
        // 行情选择：换到另一市场，再选一个不存在的藏品（逐个市场找过后回到原市场）：行情区是所选市场的所选藏品
        for (int i = 0; i < 10; i++)
        {
            // Requests quotes for a market-01 commodity, then 700001 in market 02, then a code
            // found in no market. The panel must settle on 700001. Ten rounds, each followed by
            // Idle, give background answers a chance to arrive out of order.
            UI(() => { form.SetOrderInfo("600002", 0, 0); form.SetOrderInfo("700001", 0, 0); form.SetOrderInfo("999999", 0, 0); });
            Idle();
            Assert.Equal(expected, panel());
        }
        // 已不是所选的藏品（一部的 600001）的答复：行情区不变
        typeof(MainForm).GetMethod("QueryGNCommodity", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new[] { "01", "600001" } });
        Assert.Equal(expected, panel());
    }

    [Fact]
    public void Order_NoAnswer_FailureInStatusLine()
    {
        Start();
        // With the server stopped, the order fails with a no-answer message and the button is
        // enabled again.
        Server.Stop();
        Entry("600001", 100, 20);
        Call("buttonOrder_Click");
        Until(() => Info == "信息提示：服务器没有应答！" && C<Button>("buttonOrder").Enabled);
    }

    [Fact]
    public void QtyEnter_ShowsLargestTradeableQuantity()
    {
        Start();
        Entry("600001", 100, 0);
        Call("numericQty_Enter");
        // 可用资金 / (100 * (保证金 0.2 + 手续费 0.003))，按最小数量 10 取整
        long max = (long)(Global.TradeLibrary.GetFirmFunds("000001").RealFunds / 20.3) / 10 * 10;
        Until(() => C<Label>("labelLargestTN").Text.StartsWith("参考可买量："));
        Assert.Equal("参考可买量：" + max, UI(() => C<Label>("labelLargestTN").Text));
        Entry("600001", 100, 0, false, false);
        Call("numericQty_Enter");
        Until(() => C<Label>("labelLargestTN").Text.StartsWith("参考可卖量："));
        // A sell/close shows the 100 already held in 600001.
        Assert.Equal("参考可卖量：100", UI(() => C<Label>("labelLargestTN").Text));
    }

    [Fact]
    public void PreOrders_AddListFilterSelectDeleteSubmit()
    {
        Start();
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        AddPre("600001", 100, 10);
        AddPre("600002", 50, 3);
        AddPre("600001", 99.5m, 20);
        // 列表带合计行
        Assert.Equal(new[] { "A00101:1", "A00101:2", "A00101:3", "合计:" }, PreIDs());
        // The total row carries the row count and the quantity sum 10 + 3 + 20 = 33.
        Assert.Equal(new object[] { "共3条", "33" }, UI(() => new[] { Pre.Rows[3].Cells["commodityCode"].Value, Pre.Rows[3].Cells["qty"].Value.ToString() }));
        // 按藏品过滤
        UI(() => C<ComboBox>("comCommodity").SelectedItem = "600001");
        Call("buttonSel_Click");
        Assert.Equal(new[] { "A00101:1", "A00101:3", "合计:" }, PreIDs());
        UI(() => C<ComboBox>("comCommodity").SelectedIndex = 0);
        Call("buttonSel_Click");
        // 双击删除一笔
        Call("dgPreDelegate_CellDoubleClick", new DataGridViewCellEventArgs(2, 1));
        Assert.Equal(new[] { "A00101:1", "A00101:3", "合计:" }, PreIDs());
        Assert.Contains(dialogs, d => d.Contains("删除成功"));
        // 选十笔：选中两笔数据行，合计行不选；提交后离开列表
        Call("btnTenCount_Click");
        // Select-ten ticks the two data rows and leaves the total row's check cell null.
        Assert.Equal(new object[] { true, true, null }, UI(() => Pre.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray()));
        Call("buttonOrder6_Click");
        Until(() => Pre.Rows.Count == 0 && C<Button>("buttonOrder6").Enabled);
        // Both remaining pre-orders reach the server, at 100 and 99.5.
        Assert.Equal(new[] { 100.0, 99.5 }, Orders().Where(o => o.FirmID == "A001").Select(o => o.OrderPrice).OrderByDescending(p => p).ToArray());
    }

    [Fact]
    public void PreOrderID_CounterIncrementsAndSurvivesDelete()
    {
        Start();
        AddPre("600001", 100, 10);
        // Deleting ID 1 must not reuse it. The next pre-order gets ID 2, and the counter in table
        // 1 of the XML holds 2.
        Call("dgPreDelegate_CellDoubleClick", new DataGridViewCellEventArgs(2, 0));
        AddPre("600001", 100, 10);
        Assert.Equal(new[] { "A00101:2" }, PreIDs());
        Assert.Equal(2, new XmlDataSet("PreDelegate.xml").GetDataSetByXml().Tables[1].Rows[0][0]);
    }

    /// <summary>
    /// Each argument is "side price", split on the space. Rows get sequential IDs, quantity 10,
    /// market 01 and open.
    /// </summary>
    static Action<XmlDataSet> SeedPre(params string[] buySellPrice)
    {
        return x =>
        {
            for (int i = 0; i < buySellPrice.Length; i++)
                x.WriteXmlByDataSet(new[] { "ID", "TransactionsCode", "commodityCode", "B_S", "O_L", "price", "qty", "MarKet", "LPrice" },
                    new[] { (i + 1).ToString(), "A00101", "600001", buySellPrice[i].Split(' ')[0], "订立", buySellPrice[i].Split(' ')[1], "10", "01", "0" });
        };
    }

    [Fact]
    public void PreOrderSelectAll_TicksDataRowsNotTotal()
    {
        Start(SeedPre("买入 95", "卖出 105"));
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        Until(() => Pre.Rows.Count == 3);
        Call("selAll_Click");
        // Select-all sets the total row's check cell to false, unlike select-ten, which leaves it
        // null.
        Assert.Equal(new object[] { true, true, false }, UI(() => Pre.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).ToArray()));
    }

    [Fact]
    public void PreOrderSubmit_AllDeclined_ControlsComeBack()
    {
        // 两笔都与盘口成交（买 104 ≥ 卖一 101，卖 90 ≤ 买一 99），成交确认都答“否”
        Start(SeedPre("买入 104", "卖出 90"));
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        Until(() => Pre.Rows.Count == 3);
        Call("selAll_Click");
        // Each trade confirmation is answered no, so both pre-orders must stay listed and none may
        // reach the server.
        decline = "确定成交吗";
        Call("buttonOrder6_Click");
        Until(() => C<Button>("buttonOrder6").Enabled && !C<Label>("MessageInfo").Visible);
        Assert.Equal(2, dialogs.Count(d => d.Contains("确定成交吗")));
        Assert.Equal(new[] { "A00101:1", "A00101:2", "合计:" }, PreIDs());
        Assert.DoesNotContain(Orders(), o => o.FirmID == "A001");
    }

    [Fact]
    public void PreOrderPriceHeader_SortsNumerically()
    {
        Start(SeedPre("买入 104", "买入 95", "买入 90.5"));
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        Until(() => Pre.Rows.Count == 4);
        int price = UI(() => Pre.Columns["price"].Index);
        Call("dgPreDelegate_ColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(price, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
        // A numeric sort gives 90.5, 95, 104. A text sort would put 104 first. The total row stays
        // last.
        Assert.Equal(new[] { "90.5", "95", "104", "" }, UI(() => Pre.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["price"].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray()));
    }

    [Fact]
    public void PreOrderSelection_LimitedToTen()
    {
        // Seeds eleven pre-orders that carry only the columns the selection logic reads.
        Start(x => { for (int i = 1; i <= 11; i++) x.WriteXmlByDataSet(new[] { "ID", "TransactionsCode", "commodityCode", "qty", "MarKet" }, new[] { i.ToString(), "A00101", "600001", "10", "01" }); });
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        Until(() => Pre.Rows.Count == 12);
        for (int i = 0; i < 11; i++)
            Call("dgPreDelegate_CellClick", new DataGridViewCellEventArgs(0, i));
        // After clicking all eleven check cells only ten are ticked, the eleventh stays null and a
        // prompt is shown.
        Assert.Equal(10, UI(() => Pre.Rows.Cast<DataGridViewRow>().Count(r => true.Equals(r.Cells[0].Value))));
        Assert.Null(UI(() => Pre.Rows[10].Cells[0].Value));
        Assert.Contains(dialogs, d => d.StartsWith("提示"));
        // 已选的仍可取消；合计行不能选
        Call("dgPreDelegate_CellClick", new DataGridViewCellEventArgs(0, 0));
        Call("dgPreDelegate_CellClick", new DataGridViewCellEventArgs(0, 11));
        // Clicking a ticked row unticks it, and clicking the total row's cell leaves it null.
        Assert.Equal(new object[] { false, null }, UI(() => new[] { Pre.Rows[0].Cells[0].Value, Pre.Rows[11].Cells[0].Value }));
    }
}
