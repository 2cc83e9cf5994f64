/*
 * Declares what a plugin exposes to its host, including descriptive properties, connection
 * settings, lifecycle calls and message exchange.
 */
using System.Windows.Forms;

namespace PluginInterface
{
    /// <summary>
    /// 插件接口：插件拥有者通过它加载、登录、显示和释放插件
    /// </summary>
    public interface IPlugin
    {
        string Description { get; }
        string Author { get; }
        IPluginHost Host { get; set; }
        int PluginNO { get; }
        string Name { get; }
        string ConfigFileName { get; }
        string Version { get; }
        string Text { get; }
        bool IsEnable { get; }
        bool IsNeedLoad { get; }
        DisplayTypes DisplayType { get; }
        string IpAddress { get; }
        int Port { get; }
        string CommunicationUrl { get; }

        void Initialize();
        /// <summary>
        /// The bool reports the outcome, and the ref string lets the implementation hand back a
        /// message alongside it.
        /// </summary>
        bool Logon(ref string info);
        bool chgPWD(string newPWD, string oldPWD, ref string info);
        Form GetForm(bool isLoad, ref string info);
        /// <summary>
        /// The second argument identifies the plugin the message came from.
        /// </summary>
        void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin);
        void Dispose();
    }
}
