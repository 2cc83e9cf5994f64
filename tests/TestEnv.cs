/*
 * Gives every test a fresh trade server on a free loopback port and a temporary working directory
 * that becomes the current directory; Dispose stops the server, restores the directory and deletes
 * the temporary one. Helpers build TradeLibrary instances aimed at that server, logged on or not,
 * and write the plugin config and line files with its port so plugins can be loaded the way the
 * example host does.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using HttpTrade.Zenvovel.MEBS.Lib;
using PluginHost;
using PluginInterface;
using TradeInterface.Zenvovel.DataVO;
using Xunit;

// TradeLibrary 的会话在静态字段里，且把 <user>.key 与缓存文件写到当前目录：测试逐个运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 测试环境：空闲端口上一台新的交易服务器替身（数据 TradeServerData.xml）+ 一个临时工作目录（设为当前目录）。
/// 测试类继承它（xunit 每个测试新建一个实例，即每个测试一台新服务器），或用 IClassFixture&lt;TestEnv&gt; 整个类共用一台。
/// </summary>
public class TestEnv : IDisposable
{
    public readonly TradeServer.Server Server = new TradeServer.Server();
    public readonly int Port;
    public readonly string Dir;
    readonly string oldDir = Environment.CurrentDirectory;
    /// <summary>
    /// Taken from the test assembly's CodeBase, so data files are found next to the assembly even
    /// after the current directory has changed.
    /// </summary>
    public static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(TestEnv).Assembly.CodeBase).LocalPath);

    public TestEnv()
    {
        // Port 0 makes the system pick a free port; the listener is stopped so the server can bind
        // that port itself.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        Port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        Server.Start(Port, Path.Combine(BinDir, "TradeServerData.xml"));
        // A GUID in N format keeps each test's directory name unique.
        Dir = Path.Combine(Path.GetTempPath(), "tradetest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        Environment.CurrentDirectory = Dir;
    }

    /// <summary>连到本服务器的新 TradeLibrary（未登录）</summary>
    public TradeLibrary Lib()
    {
        // Initialize is called before returning, so callers get a library ready to send requests
        // without logging on.
        TradeLibrary t = new TradeLibrary { CommunicationUrl = "http://127.0.0.1:" + Port + TradeServer.Server.TradePath, MyEncrypthelper = new EncryptInterface.EncryptInterface() };
        t.Initialize();
        return t;
    }

    /// <summary>登录后的 TradeLibrary；000001/11111111 为甲交易商，000002/22222222 为乙交易商</summary>
    public TradeLibrary Logon(string user = "000001", string pwd = "11111111")
    {
        TradeLibrary t = Lib();
        LogonResponseVO r = t.Logon(new LogonRequestVO { UserID = user, Password = pwd });
        // Failing the assertion with the server's RetMessage shows why a logon was refused.
        Assert.True(r.RetCode == 0, r.RetMessage);
        return t;
    }

    /// <summary>工作目录里写入随示例宿主(examples/PluginHost)发布的插件配置文件和线路文件，端口换成本服务器的端口</summary>
    public void PluginFiles()
    {
        foreach (string f in new[] { "BankInterface.xml", "WareHouse.xml", "TradePlugin.xml", "IpConfig.buf", "StandbyIpConfig.buf" })
            File.WriteAllText(f, File.ReadAllText(Path.Combine(BinDir, f)).Replace("16935", Port.ToString()));
    }

    /// <summary>按示例宿主的做法创建插件（设置拥有者、初始化）；工作目录里还没有线路文件时先写入 PluginFiles</summary>
    public IPlugin LoadPlugin(string name, string pwd = "11111111")
    {
        // Only IpConfig.buf is checked, so files a test has already written and edited are kept as
        // they are.
        if (!File.Exists("IpConfig.buf")) PluginFiles();
        return new Host("000001", pwd).Load(name);
    }

    public virtual void Dispose()
    {
        // The current directory is restored before the temporary one is deleted; an IOException
        // there is ignored so leftover files cannot fail the test.
        Server.Stop();
        Environment.CurrentDirectory = oldDir;
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
