/*
 * Declares the services a host gives its plugins and the Feedback call through which plugins send
 * messages back.
 */
using System.Collections;
using System.Resources;

namespace PluginInterface
{
    /// <summary>
    /// 插件拥有者：向插件提供配置、加密、登录信息和资源，并接收插件反馈的消息
    /// </summary>
    public interface IPluginHost
    {
        /// <summary>插件名称 -> PluginConfigInfo</summary>
        Hashtable HtConfigInfo { get; }
        Configuration ConfigurationInfo { get; }
        EncryptInterface.EncryptInterface MyEncryptHelper { get; }
        LogonInfo SysLogonInfo { get; }
        ResourceManager SysResourceManager { get; }

        /// <summary>
        /// This is the reverse path to IPlugin.AcceptInfo, carrying the message and the plugin that
        /// sent it.
        /// </summary>
        void Feedback(PluginCommunicateInfo info, IPlugin plugin);
    }
}
