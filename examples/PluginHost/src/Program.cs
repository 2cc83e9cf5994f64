// 插件宿主示例：代替加载这些插件的宿主程序（stand-in for the plugin host program），只做宿主对插件的那部分。
using System;
using System.Windows.Forms;
using PluginInterface;

namespace PluginHost
{
    static class Program
    {
        /// <summary>
        /// PluginHost.exe 插件名称 交易员代码 密码（在放有配置文件和线路文件的目录中运行）
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Plugin name, trader ID and password are all required. A name missing from Host's
            // table throws inside Load.
            if (args.Length < 3)
            {
                Console.WriteLine("用法：PluginHost.exe BankInterface|WareHouse|TradeSell|TradeBuy 交易员代码 密码");
                return;
            }
            Application.EnableVisualStyles();
            Host host = new Host(args[1], args[2]);
            IPlugin plugin = host.Load(args[0]);
            // A disabled plugin has already been created and initialized by Load, so it is
            // disposed here, since no HostForm will own it.
            if (!plugin.IsEnable)
            {
                Console.WriteLine(plugin.Name + "插件没有启用");
                plugin.Dispose();
                return;
            }
            Application.Run(new HostForm(host, plugin));
        }
    }
}
