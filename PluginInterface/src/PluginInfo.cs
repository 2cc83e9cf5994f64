/*
 * Holds the small data types shared between the host and its plugins: display kinds, the loaded
 * configuration document, messages and login details.
 */
using System.Xml;

namespace PluginInterface
{
    /// <summary>
    /// 插件的显示类型（配置文件中的整数）
    /// </summary>
    public enum DisplayTypes
    {
        /// <summary>
        /// Members take the default values 0, 1 and 2, so a configured 1 selects TabPage.
        /// </summary>
        Form,
        TabPage,
        UserControl
    }

    /// <summary>
    /// 插件配置文件的内容
    /// </summary>
    public class PluginConfigInfo
    {
        public XmlDocument XmlDoc;
    }

    /// <summary>
    /// 插件之间及插件与拥有者之间传递的消息
    /// </summary>
    public class PluginCommunicateInfo
    {
        public string InfoName;
        public PluginInfoType InfoType;
        public string InfoContent;
    }

    /// <summary>
    /// 消息方向
    /// </summary>
    public enum PluginInfoType
    {
        /// <summary>
        /// CLIENT_REQUESTSERVER is 0 and SERVER_SENDCLIENT is 1.
        /// </summary>
        CLIENT_REQUESTSERVER,
        SERVER_SENDCLIENT
    }

    /// <summary>
    /// 系统登录信息：插件读取交易员代码和密码，登录成功后写回服务器返回的信息
    /// </summary>
    public class LogonInfo
    {
        public string TraderID;
        public string Password;
        public string RegisterWord;
        public string VersionInfo;
        public string LastTime;
        public string LastIP;
        public short ChgPWD;
        public short EnabledFlag;
        public string DialogTitle;
        public string DialogMsg;
        public string OpenUrl;
        public string BtnOneMessage;
        public string BtnTwoMessage;
        public short BtnOneType;
        public short BtnTwoType;
    }
}
