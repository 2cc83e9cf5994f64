/*
 * Runs the bank, warehouse and two trade plugins through the example plugin Host against the test
 * server. Each test writes the shipped config and line files with this server's port, loads a
 * plugin, and checks what it reads from config, logon results, password change, the browse forms
 * before and after logon, and disposal. Results come back as a bool plus a message in the ref info
 * parameter, and the messages are compared exactly. Every test gets its own server, so a changed
 * password or closed session does not carry over.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using PluginHost;
using PluginInterface;
using PreventAttack;
using Xunit;

// 银行、仓库插件，及交易插件(TradeSell、TradeBuy)不开主窗体的各项，经示例的插件拥有者(examples/PluginHost 的 Host)对交易服务器替身运行
public class PluginTests : TestEnv
{
    /// <summary>
    /// The first firm's user and password, also the defaults LoadPlugin uses.
    /// </summary>
    const string U = "000001", P = "11111111";

    /// <summary>
    /// Checks that the browse form points at this server and path, then downloads the page as UTF-8
    /// so its marker text can be asserted.
    /// </summary>
    string Page(Form f, string path)
    {
        Assert.Equal("http://127.0.0.1:" + Port + path, ((BrowseForm)f).Uri.ToString());
        return new WebClient { Encoding = Encoding.UTF8 }.DownloadString(((BrowseForm)f).Uri);
    }

    [Theory]
    [InlineData("BankInterface", "BankInterface.xml", "银行接口", DisplayTypes.Form)]
    [InlineData("WareHouse", "WareHouse.xml", "仓库及交收", DisplayTypes.UserControl)]
    [InlineData("TradeSell", "TradePlugin.xml", "交易", DisplayTypes.TabPage)]
    [InlineData("TradeBuy", "TradePlugin.xml", "交易", DisplayTypes.TabPage)]
    public void Initialize_ReadsConfig_PicksServerAndLine(string name, string config, string text, DisplayTypes type)
    {
        PluginFiles();
        // 当前电信服务器为第 2 个；主线路不通，用备用线路
        File.WriteAllText(config, File.ReadAllText(config).Replace("<CurTelecomServer>0", "<CurTelecomServer>1")
            .Replace("<AllTelecomServer>", "<AllTelecomServer><Server><Port>1</Port></Server>"));
        File.WriteAllText("IpConfig.buf", "127.0.0.2\n");
        IPlugin p = LoadPlugin(name);
        Assert.True(p.IsEnable);
        Assert.Equal(text, p.Text);
        Assert.Equal(type, p.DisplayType);
        Assert.Equal("127.0.0.1", p.IpAddress);
        Assert.Equal(Port, p.Port);
        // The communication URL combines the chosen address and port with the fixed servlet path.
        Assert.Equal("http://127.0.0.1:" + Port + "/tradeweb/httpXmlServlet", p.CommunicationUrl);
    }

    [Theory]
    [InlineData("BankInterface", "/money/main_1.jsp", "/money/main.jsp")]
    [InlineData("WareHouse", "/Warehouse_user/trader/public/login_1.jsp", "/Warehouse_user/trader/index.jsp")]
    public void GetForm_PreLoginPage_LogonThenCheckedLoggedInPage(string name, string pre, string logged)
    {
        IPlugin p = LoadPlugin(name);
        string info = "";
        // Before logon the false form shows the pre-login page, while asking for the logged-in
        // form returns null and a permission message.
        Assert.Contains("登录前页面", Page(p.GetForm(false, ref info), pre));
        Assert.Null(p.GetForm(true, ref info));
        Assert.StartsWith("没有权限登录", info);
        Assert.True(p.Logon(ref info), info);
        Assert.Equal("登录成功！", info);
        // After Logon the logged-in page is served and info reports that the user passed
        // verification.
        Assert.Contains("登录后页面", Page(p.GetForm(true, ref info), logged));
        Assert.Equal("通过身份验证！", info);
    }

    [Theory]
    [InlineData("BankInterface")]
    [InlineData("WareHouse")]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void Logon_WrongPassword_GivesServerMessage(string name)
    {
        string info = "";
        // 22222222 is the second firm's password, wrong for user 000001.
        Assert.False(LoadPlugin(name, "22222222").Logon(ref info));
        Assert.Equal("登录失败！用户代码或密码错误！", info);
    }

    [Theory]
    [InlineData("BankInterface")]
    [InlineData("TradeSell")]
    public void Logon_NoAnswer_Fails(string name)
    {
        IPlugin p = LoadPlugin(name);
        // Stopping after loading lets initialization succeed, so only the logon finds no answer.
        Server.Stop();
        string info = "";
        Assert.False(p.Logon(ref info));
        Assert.Equal("登录失败！服务器没有应答！", info);
    }

    [Theory]
    [InlineData("BankInterface")]
    [InlineData("WareHouse")]
    [InlineData("TradeSell")]
    [InlineData("TradeBuy")]
    public void ChgPWD_NeedsOldPassword(string name)
    {
        IPlugin p = LoadPlugin(name);
        string info = "";
        Assert.True(p.Logon(ref info), info);
        // chgPWD takes the new password first and the old one second; a wrong old password is
        // refused.
        Assert.False(p.chgPWD("New#12345", "x1234567", ref info));
        Assert.Equal("密码修改信息：失败！原因：原密码错误！", info);
        Assert.True(p.chgPWD("New#12345", P, ref info), info);
        // A freshly loaded plugin logging on with the new password proves the server stored it.
        Assert.True(LoadPlugin(name, "New#12345").Logon(ref info), info);
    }

    [Theory]
    [InlineData("BankInterface")]
    [InlineData("WareHouse")]
    public void Dispose_ClosesFormsAndLogsOff(string name)
    {
        IPlugin p = LoadPlugin(name);
        string info = "";
        Assert.True(p.Logon(ref info), info);
        Form pre = p.GetForm(false, ref info), logged = p.GetForm(true, ref info);
        // Dispose closes both forms and logs off, so a new library's CheckUser reports the session
        // as expired.
        p.Dispose();
        Assert.True(pre.IsDisposed && logged.IsDisposed);
        Assert.Equal("会话已失效，请重新登录！", Lib().CheckUser(U).RetMessage);
    }

    [Theory]
    [InlineData("BankInterface")]
    [InlineData("WareHouse")]
    public void MissingConfig_DisablesPlugin(string name)
    {
        // No config files were written into the new working directory, so the plugin loads
        // disabled and Logon fails before reaching the server.
        IPlugin p = new Host(U, P).Load(name);
        string info = "";
        Assert.False(p.IsEnable);
        Assert.False(p.Logon(ref info));
        Assert.Equal("没有初始化通讯对象，登录失败！", info);
        // 宿主的配置表里没有本插件的项：同样停用
        IPlugin q = (IPlugin)System.Activator.CreateInstance(p.GetType());
        q.Host = new Host(U, P);
        q.Initialize();
        Assert.False(q.IsEnable);
    }

    [Fact]
    public void ChooseLine_StandbyWhenMainDown_FirstMainWhenNoneReachable()
    {
        File.WriteAllText("main.buf", "127.0.0.2\n127.0.0.3\n");
        File.WriteAllText("standby.buf", "127.0.0.1\n");
        ChooseLine cl = new ChooseLine();
        cl.Initialization("main.buf", "standby.buf", Port);
        Assert.Equal("127.0.0.1", cl.GainLine());
        // With port 1 no line answers, so GainLine falls back to the first main address; the same
        // instance can be initialized again.
        cl.Initialization("main.buf", "standby.buf", 1);
        Assert.Equal("127.0.0.2", cl.GainLine());
    }
}
