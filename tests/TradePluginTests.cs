/*
 * Runs the TradeSell and TradeBuy plugins end to end through Host and HostForm against the test
 * server. Start copies the listed files into the working directory, loads the plugin and opens the
 * host window on its own STA thread. It then calls Logon by reflection and waits until MainForm
 * has loaded. Tests reach MainForm's private fields through C, marshal every read and write to the
 * window's thread through UI, and poll with Until. Close lets the form's background work drain
 * before closing the window, and Dispose puts Console output and InterFace.TopLevel back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PluginHost;
using PluginInterface;
using TradeClientAppSell;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// 交易插件（TradeSell、TradeBuy）经示例的插件拥有者(examples/PluginHost 的 Host、HostForm)对交易服务器替身运行：
// 工作目录里放入随示例发布的文件（端口换成本次服务器的端口）；主窗体在宿主窗口里，窗口在自己的 STA 线程上。
// 初始化、登录、修改密码见 PluginTests
public class TradePluginTests : TestEnv
{
    const string U = "000001", P = "11111111";
    Host host;
    IPlugin plugin;
    HostForm win;
    MainForm form;
    Thread ui;
    readonly StringWriter console = new StringWriter();
    readonly TextWriter oldOut = Console.Out;
    /// <summary>
    /// Thread-pool threads already in use when the test object is built; Close treats any count
    /// above this as the form's own work still running.
    /// </summary>
    readonly int busy = Busy();

    static int Busy()
    {
        int max, avail, io;
        // In-use workers are max minus available, e.g. 32767 max and 32763 available gives 4; the
        // io counts are read but ignored.
        ThreadPool.GetMaxThreads(out max, out io);
        ThreadPool.GetAvailableThreads(out avail, out io);
        return max - avail;
    }

    /// <summary>等主窗体的后台查询做完再关闭宿主窗口（关闭时释放插件）</summary>
    void Close()
    {
        // Polls at most 100 times at 100 ms, about 10 seconds, then closes regardless.
        for (int i = 0; i < 100 && Busy() > busy; i++) Thread.Sleep(100);
        // The window must be closed on its own thread; Application.Run then returns, and Join
        // waits up to 10 s for that thread to end.
        win.Invoke((Action)win.Close);
        ui.Join(10000);
    }

    /// <summary>宿主窗口打开插件、登录（菜单“登录”），等主窗体装载完；确认框按“确定”关闭</summary>
    void Start(string name)
    {
        // Overwrites on every run, so each test starts from the copies in BinDir.
        foreach (string f in new[] { "Zenvovel.ch.resources", "ItemInfo.xml", "PreDelegate.xml", "PreDelegate.xsd", "Commodity.xml", "Commodity.xsd", "Transactions.xml", "Transactions.xsd" })
            File.Copy(Path.Combine(BinDir, f), f, true);
        PluginFiles();
        plugin = (host = new Host(U, P)).Load(name);
        // Redirected after Load, so lines written during the test can later be matched by
        // plugin-name prefix.
        Console.SetOut(console);
        // Set from Shown, so the test thread only calls Invoke once the window handle and message
        // loop exist.
        ManualResetEvent shown = new ManualResetEvent(false);
        ui = new Thread(() =>
        {
            win = new HostForm(host, plugin);
            // Every 100 ms on the UI thread, presses the accept button of any other visible
            // top-level form, or closes it, so confirmation boxes never block a test.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            closer.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x != win && x.TopLevel && x.Visible).ToList())
                    if (d.AcceptButton != null) d.AcceptButton.PerformClick(); else d.Close();
            };
            win.Shown += delegate { closer.Start(); shown.Set(); };
            Application.Run(win);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Assert.True(shown.WaitOne(30000));
        // Logon is non-public, so it is reached by reflection and run on the window's thread.
        UI(() => typeof(HostForm).GetMethod("Logon", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(win, null));
        // Single throws unless exactly one Panel holds exactly one MainForm.
        form = UI(() => win.Controls.OfType<Panel>().Single().Controls.OfType<MainForm>().Single());
        // Loading counts as done once the message label is hidden, the commodity list has items
        // and labelSP1 shows text.
        Until(() => !C<Label>("MessageInfo").Visible && C<ComboBox>("comboCommodity").Items.Count > 0 && C<Label>("labelSP1").Text.Length > 0);
    }

    public override void Dispose()
    {
        if (win != null && !win.IsDisposed)
            Close();
        Console.SetOut(oldOut);
        InterFace.TopLevel = true;
        base.Dispose();
    }

    /// <summary>
    /// Reads a field of MainForm by name, public or not; a misspelled name makes GetField return
    /// null and the call throw.
    /// </summary>
    T C<T>(string name) { return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form); }
    T UI<T>(Func<T> f) { return (T)win.Invoke(f); }
    void UI(Action a) { win.Invoke(a); }
    void Until(Func<bool> cond)
    {
        // Up to 150 polls at 100 ms, about 15 s, each evaluated on the UI thread; the final assert
        // reports a condition that never came true.
        for (int i = 0; i < 150 && !UI(cond); i++) Thread.Sleep(100);
        Assert.True(UI(cond));
    }

    [Theory]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void GetForm_MainFormInHostWindow_OrderPlaced(string name)
    {
        Start(name);
        // The form is embedded in the panel, not a window of its own.
        Assert.False(UI(() => form.TopLevel));
        UI(() =>
        {
            C<NumericUpDown>("numericPrice").Value = 100;
            C<NumericUpDown>("numericQty").Value = 20;
            typeof(MainForm).GetMethod("buttonOrder_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        });
        Until(() => C<ToolStripStatusLabel>("info").Text == "信息提示：成功委托");
        // Reads back from the server the one order of firm A001 for this user.
        OrderInfo o = Global.TradeLibrary.AllOrderQuery(new OrderQueryRequestVO { UserID = U }).OrderInfoList.Single(x => x.FirmID == "A001");
        Assert.Equal(new object[] { "600001", 100.0, 20L }, new object[] { o.CommodityID, o.OrderPrice, o.OrderQuantity });
    }

    [Theory]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void SelectionMessage_FillsOrderPanel(string name)
    {
        Start(name);
        // The prices string is spliced into the XML as-is, so an empty string sends only the
        // commodity code.
        Action<string, string, PluginInfoType> select = (code, prices, type) => UI(() => plugin.AcceptInfo(new PluginCommunicateInfo { InfoName = "HQSelCommodity",
            InfoType = type, InfoContent = "<ZENVOVEL><COMMODITYID>" + code + "</COMMODITYID>" + prices + "</ZENVOVEL>" }, null));
        Func<object[]> panel = () => UI(() => new object[] { C<ComboBox>("comboMarKet").Text, C<ComboBox>("comboCommodity").Text, C<NumericUpDown>("numericPrice").Value });
        // 另一市场的藏品：换到其市场；买入填卖价
        select("700001", "<BUYPRICE>19.5</BUYPRICE><SELLPRICE>20.5</SELLPRICE>", PluginInfoType.SERVER_SENDCLIENT);
        Assert.Equal(new object[] { "现货二部", "700001 邮票小版张", 20.5m }, panel());
        // 卖出填买价；另一方向的消息不理会
        UI(() => C<RadioButton>("radioS").Checked = true);
        select("600002", "<BUYPRICE>49.9</BUYPRICE><SELLPRICE>51</SELLPRICE>", PluginInfoType.SERVER_SENDCLIENT);
        select("600001", "", PluginInfoType.CLIENT_REQUESTSERVER);
        Assert.Equal(new object[] { "现货一部", "600002 紫砂壶", 49.9m }, panel());
    }

    [Theory]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void KLineMinLineLock_ReachHostFeedback(string name)
    {
        Start(name);
        UI(() => { C<Button>("butKLine").PerformClick(); C<Button>("butMinLine").PerformClick(); C<ToolStripButton>("toolStripButtonLock").PerformClick(); });
        // Only lines starting with the plugin name and ": " count; Trim removes the trailing
        // carriage return left by splitting on '\n'.
        Assert.Equal(new[] { "KLine CLIENT_REQUESTSERVER 600001", "MinLine CLIENT_REQUESTSERVER 600001", "LockTradeForm CLIENT_REQUESTSERVER Lock" },
            console.ToString().Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2).Trim()));
        Assert.False(UI(() => C<Panel>("panelLock").Visible));
    }

    [Theory]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void LostServer_PluginPicksLineAgain(string name)
    {
        Start(name);
        Server.Stop();
        for (int i = 0; i < 100 && !File.ReadAllText("log.txt").Contains("mainForm_ChangeServerEvent: -------------------127.0.0.1"); i++) Thread.Sleep(100);
        Assert.Contains("mainForm_ChangeServerEvent: -------------------127.0.0.1", File.ReadAllText("log.txt"));
        // 主窗体经 Global.TradeLibrary 用插件为新线路建的通讯对象
        Assert.True(UI(() => plugin.GetType().GetField("tradeLibrary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin) == Global.TradeLibrary));
    }

    [Theory]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void Dispose_ClosesFormAndLogsOff(string name)
    {
        Start(name);
        // Backdated so the later check proves closing rewrote this file.
        File.SetLastWriteTime("PreDelegate.xsd", DateTime.Now.AddDays(-1));
        Close();
        Assert.True(form.IsDisposed);
        Assert.True(File.GetLastWriteTime("PreDelegate.xsd") > DateTime.Now.AddHours(-1));
        // After close the server must no longer hold a valid session for the user.
        Assert.Equal("会话已失效，请重新登录！", Lib().CheckUser(U).RetMessage);
    }
}
