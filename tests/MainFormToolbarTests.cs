/*
 * Drives the main trading form against the test trade server: each test starts the form, invokes
 * toolbar and button handlers by name, and then checks control state, raised dialogs, events, or
 * the orders the server recorded. The server-time timer both refreshes Global.ServerTime and picks
 * up broadcasts and new trades, so those tests wait with Until instead of calling the timer.
 * Global flags and the config table are static and outlive a test, so tests reset what they rely
 * on before Start. The lock tests send keys through the password box, because it is the only
 * control that can take focus while locked.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using TradeClientAppSell;
using System.Windows.Forms;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// 主窗体的工具栏、服务器时间定时器（广播、新成交）、锁定、K线/分时图按钮，以及下单、交易单、条件委托窗体
public class MainFormToolbarTests : MainFormEnv
{
    /// <summary>
    /// Later reads of Global.HTConfig see the override, while the previous table keeps its old
    /// values for anything still holding it.
    /// </summary>
    void Config(string key, string value)
    {
        // 配置节是缓存的同一个 Hashtable：改它的副本
        Global.HTConfig = new Hashtable(Global.HTConfig) { [key] = value };
    }

    [Fact]
    public void SysTime_SetsServerTimeAndBroadcasts_MessageButtonShowsThem()
    {
        // Cleared before Start so the wait below passes only when the timer sets the flag again,
        // not because an earlier test left it set.
        Global.broadcastFlag = false;
        Start();
        // Moving the server time back to 2000 lets the wait tell when the timer has overwritten it
        // with the server's clock.
        UI(() => Global.ServerTime = new DateTime(2000, 1, 1));
        Until(() => Global.broadcastFlag && Global.ServerTime.Year > 2000);
        // The server runs locally, so its clock must agree with local time to within 10 seconds.
        Assert.True(Math.Abs((Global.ServerTime - DateTime.Now).TotalSeconds) < 10);
        // The message button shows the broadcasts in a dialog titled "广播消息", joined by CRLF, and
        // showing them clears broadcastFlag.
        Call("toolStripButtonMsg_Click");
        Assert.Contains(dialogs, d => d.StartsWith("广播消息") && d.Contains("欢迎使用网上交易系统。\r\n今日交易时间为 9:30-15:00。"));
        Assert.False(Global.broadcastFlag);
    }

    [Fact]
    public void SysTime_NewTrade_NotifiesAndRefreshes()
    {
        Global.broadcastFlag = false;
        Start();
        Until(() => Global.broadcastFlag);
        // Ordering straight through Global.TradeLibrary bypasses the form, so the form can learn
        // of the trade only from the timer's poll; buying 20 at 101 fills against a resting sell
        // at 101.
        Assert.Equal(0, Global.TradeLibrary.Order(new OrderRequestVO { UserID = "000001", CustomerID = "A00101", MarketID = "01", CommodityID = "600001", BuySell = 1, SettleBasis = 1, Price = 101, Quantity = 20, CloseMode = 1 }).RetCode);
        // The notice gives the order number, commodity and filled quantity 20.
        Until(() => dialogs.Any(d => d.StartsWith("成交提示") && d.Contains("委托单号：9  藏品：600001  成交数量：20")));
        // After the notice the all-orders grid is refreshed and holds just this order.
        Until(() => C<DataGridView>("dgAllOrder").Rows.Count == 1);
    }

    /// <summary>按键经密码框（锁定时唯一能得到焦点的控件）送出，窗体按 KeyPreview 收到</summary>
    void Key(Keys key)
    {
        // Only a key-up message is built, aimed at the password box's handle; ProcessKeyMessage is
        // not public, so it is reached by reflection.
        UI(() =>
        {
            TextBox box = C<TextBox>("textBoxPwd");
            Message keyUp = Message.Create(box.Handle, 0x101, (IntPtr)key, IntPtr.Zero);
            typeof(Control).GetMethod("ProcessKeyMessage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { keyUp });
        });
    }

    [Fact]
    public void Lock_HidesDataIgnoresKeys_UnlocksOnlyWithUsersPassword()
    {
        Start();
        // Tab 5 is selected first so the checks below can tell whether F4 switched tabs.
        UI(() => C<TabControl>("tabMain").SelectedIndex = 5);
        Call("toolStripButtonLock_Click");
        // Locking shows panelLock and disables or hides the toolbar, split container and status
        // bar together.
        Assert.True(UI(() => C<Panel>("panelLock").Visible && !C<ToolStrip>("toolStrip").Enabled && !C<SplitContainer>("m_splitContainer").Visible && !C<StatusStrip>("statusInfo").Visible));
        // While locked, F4 must leave the selected tab at 5.
        Key(Keys.F4);
        Assert.Equal(5, UI(() => C<TabControl>("tabMain").SelectedIndex));
        // Seven ones is one digit short of the user's password, so the panel stays up and the
        // label shows the error.
        UI(() => C<TextBox>("textBoxPwd").Text = "1111111");
        Call("buttonUnLock_Click");
        Assert.True(UI(() => C<Panel>("panelLock").Visible));
        Assert.Equal("密码错误，请重新输入！", UI(() => C<Label>("labelPwdInfo").Text));
        // The right password hides the panel and restores the toolbar, split container and status
        // bar, with the tab unchanged.
        UI(() => C<TextBox>("textBoxPwd").Text = "11111111");
        Call("buttonUnLock_Click");
        Assert.True(UI(() => !C<Panel>("panelLock").Visible && C<ToolStrip>("toolStrip").Enabled && C<SplitContainer>("m_splitContainer").Visible && C<StatusStrip>("statusInfo").Visible));
        Assert.Equal(5, UI(() => C<TabControl>("tabMain").SelectedIndex));
        // Once unlocked, F4 works again and selects tab index 2.
        Key(Keys.F4);
        Assert.Equal(2, UI(() => C<TabControl>("tabMain").SelectedIndex));
    }

    [Fact]
    public void Lock_IdleLocks_KeyOrMouseRestartsCount()
    {
        Start();
        Message mouseMove = Message.Create(IntPtr.Zero, 0x200, IntPtr.Zero, IntPtr.Zero);
        // timerLockCount is private, so it is set through reflection; a mouse-move message passed
        // through the hook's PreFilterMessage must bring it back to 0.
        UI(() => { typeof(MainForm).GetField("timerLockCount", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, 5); C<LocalHook>("hook").PreFilterMessage(ref mouseMove); });
        Assert.Equal(0, UI(() => C<int>("timerLockCount")));
        // An idle limit of 1 lets the lock panel appear with no input at all.
        Config("MaxIdleLock", "1");
        Until(() => C<Panel>("panelLock").Visible);
    }

    [Fact]
    public void Lock_InPlugin_RaisesLockFormEvent()
    {
        Start();
        int raised = 0;
        form.LockFormEvent += delegate { raised++; };
        // With TopLevel false the form behaves as embedded, so locking raises LockFormEvent
        // exactly once instead of showing panelLock; finally restores TopLevel even if the handler
        // throws.
        InterFace.TopLevel = false;
        try { Call("toolStripButtonLock_Click"); }
        finally { InterFace.TopLevel = true; }
        Assert.Equal(1, raised);
        Assert.False(UI(() => C<Panel>("panelLock").Visible));
    }

    [Fact]
    public void KLineMinLine_RaiseEventsWithCommodity()
    {
        Start();
        string got = "";
        // Both handlers append to one string, so the expected text also shows that KLine fires
        // before MinLine and that each event carries commodity 600001.
        form.KLineEvent += (s, e) => got += e.EventInfo + ":" + e.CommodityCode + " ";
        form.MinLineEvent += (s, e) => got += e.EventInfo + ":" + e.CommodityCode;
        Call("butKLine_Click");
        Call("butMinLine_Click");
        Assert.Equal("KLine:600001 MinLine:600001", got);
    }

    [Fact]
    public void HelpAboutExit()
    {
        // The help button is checked by pointing MONO_HELP_VIEWER at a shell script that writes
        // its arguments into viewer.out in the working directory.
        File.Copy(Path.Combine(BinDir, "Help.htm"), "Help.htm");
        File.WriteAllText("viewer.sh", "#!/bin/sh\necho \"$@\" > " + Path.Combine(Dir, "viewer.out") + "\n");
        Process.Start("chmod", "+x viewer.sh").WaitForExit();
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(Dir, "viewer.sh"));
        Start();
        Call("toolStripButtonHelp_Click");
        // Environment variables are process-wide, so the variable is cleared as soon as the click
        // has been made.
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
        // The viewer runs as a separate process, so the file is polled up to 50 times at 100 ms,
        // about 5 seconds.
        for (int i = 0; i < 50 && !File.Exists("viewer.out"); i++) System.Threading.Thread.Sleep(100);
        // echo adds the newline; the argument is the relative name Help.htm.
        Assert.Equal("Help.htm\n", File.ReadAllText("viewer.out"));
        Call("toolStripButtonAbout_Click");
        // The About dialog text includes InterFace.AssemblyVersion.
        Assert.Contains(dialogs, d => d.StartsWith("关于") && d.Contains("藏品交易客户端\r\n版本：" + InterFace.AssemblyVersion));
        Call("toolStripButtonExit_Click");
        Assert.True(form.IsDisposed);
        form = null;
    }

    [Theory]
    [InlineData("toolStripButtonOrder_Click", "formOrder", 0, 0)]
    [InlineData("toolStripButtonBill_Click", "billOrder", 2, 0)]
    [InlineData("butConditionOrder_Click", "conditionOrder", 0, 100)]
    public void OrderForms_PlaceThroughOrderPanelPath(string handler, string field, int billType, double lPrice)
    {
        Start();
        // BillType is set after Start; the order and condition rows still expect BillType 0.
        Config("BillType", "2");
        Entry("600001", 100, 20);
        Call(handler);
        Until(() => Info == "信息提示：成功委托");
        // The request the form sent is read back from the named FormOrder field and compared with
        // the server's record below.
        OrderRequestVO r = C<FormOrder>(field).OrderRequest;
        Assert.Equal(new object[] { billType, lPrice, "A00101", "600001" }, new object[] { r.BillType, r.LPrice, r.CustomerID, r.CommodityID });
        // FirmID A001 selects the user's own order from the server's list.
        OrderInfo o = Orders().Single(x => x.FirmID == "A001");
        // The server stored a buy (1) opening (1) order at the entered price 100 for quantity 20.
        Assert.Equal(new object[] { (short)1, (short)1, 100.0, 20L }, new object[] { o.BuySell, o.SettleBasis, o.OrderPrice, o.OrderQuantity });
    }
}
