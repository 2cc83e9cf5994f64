// 插件宿主示例：代替加载这些插件的宿主程序（stand-in for the plugin host program），只做宿主对插件的那部分。
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Xml;
using PluginInterface;

namespace PluginHost
{
    /// <summary>
    /// 插件拥有者：为插件提供配置、加密对象和登录信息，打印插件反馈的消息
    /// </summary>
    public class Host : IPluginHost
    {
        /// <summary>
        /// Maps the plugin name given on the command line to its class. Load indexes this table
        /// directly, so an unknown name throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, Type> plugins = new Dictionary<string, Type>
        {
            { "BankInterface", typeof(BankInterFacePlugin.BankInterfacePlugin) },
            { "WareHouse", typeof(WareHouse.WareHousePlugin) },
            { "TradeSell", typeof(TradeSellPlugin.TradePlugin) },
            { "TradeBuy", typeof(TradeBuyPlugin.TradePlugin) },
        };

        /// <summary>
        /// Holds one PluginConfigInfo per loaded plugin, keyed by plugin.Name. Load stores the
        /// entry before calling Initialize.
        /// </summary>
        private Hashtable htConfigInfo = new Hashtable();
        private Configuration configuration = new Configuration();
        private EncryptInterface.EncryptInterface encryptHelper = new EncryptInterface.EncryptInterface();
        private LogonInfo logonInfo = new LogonInfo();
        private ResourceManager resourceManager = ResourceManager.CreateFileBasedResourceManager("Zenvovel.ch", "", null);

        /// <summary>
        /// Only the trader ID and password are filled in. HostForm later replaces the password
        /// after a successful change.
        /// </summary>
        public Host(string traderID, string password)
        {
            logonInfo.TraderID = traderID;
            logonInfo.Password = password;
        }

        public Hashtable HtConfigInfo { get { return htConfigInfo; } }
        public Configuration ConfigurationInfo { get { return configuration; } }
        public EncryptInterface.EncryptInterface MyEncryptHelper { get { return encryptHelper; } }
        public LogonInfo SysLogonInfo { get { return logonInfo; } }
        public ResourceManager SysResourceManager { get { return resourceManager; } }

        /// <summary>
        /// 创建插件，读入其配置文件（工作目录下，没有则为空），设置拥有者并初始化
        /// </summary>
        public IPlugin Load(string name)
        {
            IPlugin plugin = (IPlugin)Activator.CreateInstance(plugins[name]);
            PluginConfigInfo pci = new PluginConfigInfo();
            // A missing config file is not an error: the plugin still gets an entry, with XmlDoc
            // left unset.
            if (File.Exists(plugin.ConfigFileName))
            {
                pci.XmlDoc = new XmlDocument();
                pci.XmlDoc.Load(plugin.ConfigFileName);
            }
            htConfigInfo[plugin.Name] = pci;
            // The config entry and Host are both in place before Initialize, which runs last.
            plugin.Host = this;
            plugin.Initialize();
            return plugin;
        }

        public void Feedback(PluginCommunicateInfo info, IPlugin plugin)
        {
            // Feedback only prints the message and takes no action based on its type.
            Console.WriteLine("{0}: {1} {2} {3}", plugin.Name, info.InfoName, info.InfoType, info.InfoContent);
        }
    }
}
