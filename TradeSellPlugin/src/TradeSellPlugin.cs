/*
 * Implements a host plugin for a trading client that reads its XML settings from the host, picks
 * one server entry from a telecom or netcom list, and builds a TradeLibrary aimed at a URL made
 * from protocol, IP, port and path. Initialize has to run first, because it creates the line
 * chooser cl, fixes xnAllServer and curServer, and builds the tradeLibrary that Logon, chgPWD,
 * CheckUser and Logoff check for and use. GetForm verifies the user through CheckUser, copies host
 * settings and the trade library into Global statics, and builds a MainForm whose events are sent
 * back to the host through Feedback. AcceptInfo passes quote selections from the host to that
 * window. Dispose closes the windows, logs off if a login succeeded, and disposes the library. The
 * Resources class gives lazily created access to this assembly's embedded resources.
 */
using System;
using System.Security.Policy;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PluginInterface;
using HttpTrade.Zenvovel.MEBS.Lib;

using TradeClientAppSell;
using System.Xml;

using ToolsLibrary.util;

using TradeInterface.Zenvovel.DataVO;
using TradeClientAppSell.Library;
using PreventAttack;

namespace TradeSellPlugin.Properties
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {

        /// <summary>
        /// Null until the first read of ResourceManager creates it; every later read returns this
        /// same instance.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stored and returned by the Culture property; nothing else in this class reads it.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first use rather than in a static constructor. There
                // is no lock, so two threads arriving together may each build one; the last
                // assignment wins, and both read the same resources.
                if (object.ReferenceEquals(resourceMan, null))
                {
                    // The base name must match the name of the embedded .resources stream in this
                    // assembly, or lookups through this manager find nothing.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TradeSellPlugin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}

namespace TradeSellPlugin{	
    /// <summary>
    /// 交易插件类，实现插件类接口
    /// </summary>
    public class TradePlugin : IPlugin
    {
        /// <summary>
        /// Returned by GetForm when isLoad is false, and closed in Dispose if it is still open.
        /// </summary>
        private Form myPreLoginForm = null;
        /// <summary>
        /// The MainForm built by GetForm after CheckUser passes. It is cached and returned on later
        /// calls until the window is disposed, so the host keeps getting the same window.
        /// </summary>
        private Form myLoginedForm = null;

        /// <summary>
        /// Filled from the chosen server node's Port element by GetCommunicationUrl and stays 0
        /// before that. Initialize reads it through Port when it initialises cl.
        /// </summary>
        private int myPort = 0;

        /// <summary>
        /// Assigned by the host through Host. Initialize, the network methods and the event
        /// handlers all read it.
        /// </summary>
        private IPluginHost myHost;

        /// <summary>
        /// 插件编号
        /// </summary>
        private int myPluginNO = 2;
        /// <summary>
        /// 名称
        /// </summary>
        private string myName = "TradeSell";
        /// <summary>
        /// 配置文件名称
        /// </summary>
        private string myConfigFileName = "TradePlugin.xml";
        /// <summary>
        /// 说明
        /// </summary>
        private string myDescription = "远期交易系统插件";
        /// <summary>
        /// 作者
        /// </summary>
        private string myAuthor = "李华";
        /// <summary>
        /// 显示器文本
        /// </summary>
        private string myText = string.Empty;
        /// <summary>
        /// 是否可用
        /// </summary>
        private bool myIsEnable = true;
        /// <summary>
        /// 插件是否需初始加载
        /// </summary>
        private bool myIsNeedLoad = true;

        /// <summary>
        /// 显示控件类型
        /// </summary>
        private DisplayTypes myDisplayType = DisplayTypes.Form;
        /// <summary>
        /// IP地址
        /// </summary>
        private string myIpAddress = string.Empty;

        //HTTP交易客户端库对象
        private TradeLibrary tradeLibrary = null;

        /// <summary>
        /// 通讯地址
        /// </summary>
        private string myCommunicationUrl = string.Empty;
        /// <summary>
        /// http://
        /// </summary>
        private string strHttp = "http://";
        /// <summary>
        /// 是否可用字符串
        /// </summary>
        private string strEnable = string.Empty;
        /// <summary>
        /// 显示器文本字符串
        /// </summary>
        private string strText = string.Empty;
        /// <summary>
        /// 电信服务器索引
        /// </summary>
        private string strCurTelecomServer = string.Empty;
        /// <summary>
        /// 网通服务器索引
        /// </summary>
        private string strCurNetcomServer = string.Empty;
        /// <summary>
        /// 通讯地址
        /// </summary>
        private string strCommunicationUrl = string.Empty;

        //服务器线路选择对象
        private ChooseLine cl = null;

        /// <summary>
        /// Last address returned by cl.GainLine. It is still empty during the first
        /// GetCommunicationUrl call in Initialize, so the URL built then has no host part until the
        /// second call.
        /// </summary>
        private string ip = string.Empty;
        /// <summary>
        /// Line-test files for the telecom line (CurServer 0) are set here and on the next line;
        /// they are resolved against the working directory current when Initialize runs.
        /// </summary>
        private string filePath = string.Empty;
        private string standbyFilePath = string.Empty;
        /// <summary>
        /// Line-test files for the other line, used when CurServer is anything other than 0.
        /// </summary>
        private string netFilePath = string.Empty;
        private string netStandbyFilePath = string.Empty;

        /// <summary>
        /// 服务器索引
        /// </summary>
        private int curServer = -1;

        /// <summary>
        /// 服务器节点
        /// </summary>
        private XmlNode xnAllServer;

        /// <summary>
        /// Set by a successful Logon or CheckUser. Dispose sends a Logoff to the server only when
        /// it is true.
        /// </summary>
        private bool isLogin = false;

        /// <summary>
        /// 插件说明
        /// </summary>
        public string Description
        {
            get { return this.myDescription; }
        }

        /// <summary>
        /// 插件作者
        /// </summary>
        public string Author
        {
            get { return this.myAuthor; }
        }
        /// <summary>
        /// 插件宿主
        /// </summary>
        public IPluginHost Host
        {
            get { return this.myHost; }
            set { this.myHost = value; }
        }
        /// <summary>
        /// 插件编号
        /// </summary>
        public int PluginNO
        {
            get { return this.myPluginNO; }
        }
        /// <summary>
        /// 插件名称
        /// </summary>
        public string Name
        {
            get { return this.myName; }
        }
        /// <summary>
        /// 插件的配置文件的名称
        /// </summary>
        public string ConfigFileName
        {
            get { return this.myConfigFileName; }
        }
        /// <summary>
        /// 插件版本
        /// </summary>
        public string Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString() + "["
                    + TradeClientAppSell.Library.InterFace.AssemblyVersion + "]";
            }
        }
        /// <summary>
        /// 插件显示在标签页上的名称
        /// </summary>
        public string Text
        {
            get { return this.myText; }
        }
        /// <summary>
        /// 插件是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return this.myIsEnable; }
        }
        /// <summary>
        /// 插件是否需初始加载
        /// </summary>
        public bool IsNeedLoad
        {
            get { return this.myIsNeedLoad; }
        }
        /// <summary>
        /// 显示控件类型
        /// </summary>
        public DisplayTypes DisplayType
        {
            get { return this.myDisplayType; }
        }
        /// <summary>
        /// 交易服务器IP地址
        /// </summary>
        public string IpAddress
        {
            get { return this.myIpAddress; }
        }
        /// <summary>
        /// 端口
        /// </summary>
        public int Port
        {
            get { return this.myPort; }
        }

        /// <summary>
        /// 通讯地址
        /// </summary>
        public string CommunicationUrl
        {
            get { return this.myCommunicationUrl; }
        }

        /// <summary>
        /// 插件初始化函数
        /// </summary>
        public void Initialize()
        {
            // cl is created before the early return below, so it exists even when the plugin ends
            // up disabled.
            cl = new ChooseLine();
            // Paths are built with a forward slash after Environment.CurrentDirectory. Changing
            // the working directory before Initialize changes which files ChooseLine reads.
            filePath = Environment.CurrentDirectory + "/" + "IpConfig.buf";
            standbyFilePath = Environment.CurrentDirectory + "/" + "StandbyIpConfig.buf";
            netFilePath = Environment.CurrentDirectory + "/" + "NetIpConfig.buf";
            netStandbyFilePath = Environment.CurrentDirectory + "/" + "NetStandbyIpConfig.buf";

            XmlDocument xdoc = null;
            PluginInterface.PluginConfigInfo pci;
            // The settings are looked up under the plugin name in the host's table. A missing
            // host, table, entry or XmlDoc all lead to the disabled branch below.
            if ((this.myHost != null) && (this.myHost.HtConfigInfo != null))
            {
                pci = (PluginInterface.PluginConfigInfo)this.myHost.HtConfigInfo[this.myName];
                xdoc = pci?.XmlDoc;
            }

            if (xdoc == null)
            {
                // A disabled plugin returns before tradeLibrary is built, so Logon, chgPWD and
                // Logoff report the "not initialised" failure.
                myIsEnable = false;
                return;
            }

            XmlElement xe = (XmlElement)xdoc.SelectSingleNode("ConfigInfo");
            if (xe.SelectSingleNode("Enable") != null)
            {
                strEnable = xe.SelectSingleNode("Enable").InnerText.Trim();
            }
            if (xe.SelectSingleNode("Text") != null)
            {
                strText = xe.SelectSingleNode("Text").InnerText.Trim();
            }

            if (xe.SelectSingleNode("Http") != null)
            {
                strHttp = xe.SelectSingleNode("Http").InnerText.Trim();
            }
            if (xe.SelectSingleNode("CommunicationUrl") != null)
            {
                strCommunicationUrl = xe.SelectSingleNode("CommunicationUrl").InnerText.Trim();
            }

            if (xe.SelectSingleNode("CurTelecomServer") != null)
            {
                strCurTelecomServer = xe.SelectSingleNode("CurTelecomServer").InnerText.Trim();
            }
            if (xe.SelectSingleNode("CurNetcomServer") != null)
            {
                strCurNetcomServer = xe.SelectSingleNode("CurNetcomServer").InnerText.Trim();
            }
            if (xe.SelectSingleNode("DisplayTypes") != null)
            {
                // The element holds the integer value of the DisplayTypes enum. int.Parse throws
                // on non-numeric text, and nothing here catches that, so the exception leaves
                // Initialize.
                myDisplayType = (DisplayTypes)int.Parse(xe.SelectSingleNode("DisplayTypes").InnerText.Trim());
            }

            // The Enable text decides availability and overwrites the earlier true default, even
            // when the element was absent and strEnable is still empty.
            myIsEnable = Tools.StrToBool(strEnable);
            myText = strText;

            //获取当前使用的线路
            Hashtable service = myHost.ConfigurationInfo.getSection("Systems");
            // The host's Systems/CurServer value picks the line: 0 selects the telecom index, list
            // and files, and any other value selects the netcom ones.
            int currentNo = Tools.StrToInt((string)service["CurServer"]);

            if (currentNo == 0)
            {
                //取得使用服务器的节点
                //使用电信线路
                this.curServer = Tools.StrToInt(strCurTelecomServer);
                //所有服务器节点列表
                xnAllServer = xe.SelectSingleNode("AllTelecomServer");
            }
            else
            {
                //使用网通线路
                this.curServer = Tools.StrToInt(strCurNetcomServer);
                //所有服务器节点列表
                xnAllServer = xe.SelectSingleNode("AllNetcomServer");
            }

            //如果使用的是随机线路
            if (curServer == -1)
            {
                //随机选择一个节点
                Random ran = new Random();
                // An index of -1 means "pick at random". Random.Next(n) returns 0 to n-1, so with
                // 3 server nodes curServer becomes 0, 1 or 2. It stays fixed afterwards, and every
                // later GetCommunicationUrl call reuses it.
                curServer = ran.Next(xnAllServer.ChildNodes.Count);
            }

            //获取接入路径
            GetCommunicationUrl(curServer, ip);

            // The call just above ran with an empty ip only so that Port is read from the server
            // node, because cl.Initialization needs that port. After cl is initialised, GainLine
            // supplies the real IP and the URL and library are built again.
            if (currentNo == 0)
            {
                //初始化测试线路规则值, 并做一次网络检测
                cl.Initialization(filePath, standbyFilePath, Port);
            }
            else
            {
                // Netcom line: same initialisation, using the netcom pair of files.
                cl.Initialization(netFilePath, netStandbyFilePath, Port);
            }

            //获取IP
            ip = cl.GainLine();

            //获取接入路径
            GetCommunicationUrl(curServer, ip);

        }
        /// <summary>
        /// 获取接入路径
        /// </summary>
        /// <param name="curServer"></param>
        /// <param name="ip"></param>
        private void GetCommunicationUrl(int curServer, string ip)
        {
            //IP
            this.myIpAddress = ip;

            //取出当前服务器节点中的通讯地址
            XmlElement xeServer = (XmlElement)this.xnAllServer.ChildNodes[curServer];
            // If the server node has no Port element, myPort keeps its previous value, which is 0
            // on the first call.
            if (xeServer.SelectSingleNode("Port") != null)
            {
                myPort = Tools.StrToInt(xeServer.SelectSingleNode("Port").InnerText.Trim());
            }
            myCommunicationUrl = strHttp + myIpAddress + ":" + myPort + "/" + strCommunicationUrl;

            //交易服务器通讯客户端库

            Global.IsWriteLog = Tools.StrToBool((string)myHost.ConfigurationInfo.getSection("Trade")["IsWriteLog"]);

            // A new TradeLibrary replaces the field on every call. Logon, CheckUser and the
            // server-change handler all come through here, so code that kept the earlier instance,
            // such as Global.TradeLibrary, sees the new one only when it is reassigned.
            this.tradeLibrary = new TradeLibrary();
            this.tradeLibrary.CommunicationUrl = myCommunicationUrl;
            this.tradeLibrary.IsWriteLog = Global.IsWriteLog;
            // The host's encryption helper is handed to the library along with the URL and log
            // flag.
            this.tradeLibrary.MyEncrypthelper = this.myHost.MyEncryptHelper;
            // Initialize is called only after URL, log flag and helper are set, so the library
            // starts with all three.
            this.tradeLibrary.Initialize();
        }

        /// <summary>
        /// 登录服务器函数
        /// </summary>
        /// <param name="info">返回的登录认证的信息</param>
        /// <returns>是否成功登陆</returns>
        public bool Logon(ref string info)
        {
            // The two guard checks below return false with a message in info. On success info is
            // left as the caller passed it.
            bool bResult = false;
            //判断一下需要的插件拥有者、通讯对象，要是为空就没法做下一步操作了。插件拥有者由主插件监控平台提供
            if (this.myHost == null)
            {
                info = "没有发现插件拥有者，登录失败！";
                return bResult;
            }
            if (this.tradeLibrary == null)
            {
                info = "没有初始化通讯对象，登录失败！";
                return bResult;
            }

            // Line selection, library rebuild and the server call all sit inside the try, so any
            // exception becomes false with its message in info.
            try
            {
                //线路选择控件，获取IP
                ip = cl.GainLine();
                //获取接入路径
                GetCommunicationUrl(curServer, ip);

                // Records which line was chosen for this login attempt.
                WriteLog.WriteMsg(@"Logon: -------------------" + ip);

                //组织登录对象
                LogonRequestVO logonRequestVO = new LogonRequestVO();
                // The credentials come from the host's logon info, not from this plugin's
                // settings.
                logonRequestVO.UserID = this.myHost.SysLogonInfo.TraderID;
                logonRequestVO.Password = this.myHost.SysLogonInfo.Password;
                logonRequestVO.RegisterWord = this.myHost.SysLogonInfo.RegisterWord;
                logonRequestVO.VersionInfo = this.myHost.SysLogonInfo.VersionInfo;

                //发送数据，获取返回登录认证的信息
                TradeInterface.Zenvovel.DataVO.LogonResponseVO logonResponseVO = tradeLibrary.Logon(logonRequestVO);

                //信息有效
                if (logonResponseVO != null && logonResponseVO.RetCode == 0)
                {
                    // A response with RetCode 0 counts as success, and isLogin makes Dispose send
                    // a Logoff later.
                    bResult = true;
                    isLogin = true;

                    // The server-supplied login details are written back into the host's shared
                    // logon info for the host to use.
                    this.myHost.SysLogonInfo.LastTime = logonResponseVO.LastTime;
                    this.myHost.SysLogonInfo.LastIP = logonResponseVO.LastIP;
                    this.myHost.SysLogonInfo.ChgPWD = logonResponseVO.ChgPWD;
                    this.myHost.SysLogonInfo.EnabledFlag = logonResponseVO.EnabledFlag;
                    this.myHost.SysLogonInfo.DialogMsg = logonResponseVO.DialogMsg;
                    this.myHost.SysLogonInfo.DialogTitle = logonResponseVO.DialogTitle;
                    this.myHost.SysLogonInfo.OpenUrl = logonResponseVO.OpenUrl;
                    this.myHost.SysLogonInfo.BtnOneMessage = logonResponseVO.BtnOneMessage;
                    this.myHost.SysLogonInfo.BtnTwoMessage = logonResponseVO.BtnTwoMessage;
                    this.myHost.SysLogonInfo.BtnOneType = logonResponseVO.BtnOneType;
                    this.myHost.SysLogonInfo.BtnTwoType = logonResponseVO.BtnTwoType;
                }
                //说明信息有误
                else
                {
                    // The server's RetMessage is appended to the fixed failure text.
                    info = "登录失败！" + logonResponseVO.RetMessage;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through info rather than thrown, so callers only see
                // false.
                info = ex.Message;
            }

            return bResult;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="info">返回的修改密码的信息</param>
        /// <returns>是否修改成功</returns>
        public bool chgPWD(string newPWD, string oldPWD, ref string info)
        {
            // Unlike Logon and CheckUser, this reuses the current tradeLibrary and does not choose
            // a new line first.
            bool bResult = false;
            //判断一下需要的插件拥有者、通讯对象，要是为空就没法做下一步操作了。插件拥有者由主插件监控平台提供
            if (this.myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";
                return bResult;
            }
            if (this.tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";
                return bResult;
            }

            try
            {
                //组织修改密码对象
                ChgPwdRequestVO chgPwdRequestVO = new ChgPwdRequestVO();
                // The user ID comes from the host; only the passwords come from the caller.
                chgPwdRequestVO.UserID = this.myHost.SysLogonInfo.TraderID;
                chgPwdRequestVO.OldPassword = oldPWD;
                chgPwdRequestVO.NewPassword = newPWD;

                //发送数据，获取返回的修改密码信息
                TradeInterface.Zenvovel.DataVO.ResponseVO responseVO = tradeLibrary.ChangePwd(chgPwdRequestVO);

                // RetCode 0 is success, the same rule the other server calls follow.
                if (responseVO.RetCode == 0)
                {
                    bResult = true;
                    info = "密码修改信息：" + "成功！";
                }
                else
                {
                    // The server's reason is included in the failure text.
                    info = "密码修改信息：" + "失败！原因：" + responseVO.RetMessage;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }

            return bResult;
        }

        /// <summary>
        /// 登陆身份认证
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool CheckUser(ref string info)
        {
            //线路选择控件，获取IP
            ip = cl.GainLine();
            //获取接入路径
            GetCommunicationUrl(curServer, ip);

            // A new line is chosen and the library rebuilt before the guard checks below, on every
            // call.
            WriteLog.WriteMsg(@"CheckUser: -------------------" + ip);

            bool bResult = false;
            //判断一下需要的插件拥有者、通讯对象，要是为空就没法做下一步操作了。插件拥有者由主插件监控平台提供
            if (this.myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";
                return bResult;
            }
            if (this.tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";
                return bResult;
            }

            try
            {
                //发送数据，获取返回身份认证的信息
                TradeInterface.Zenvovel.DataVO.ResponseVO responseVO = tradeLibrary.CheckUser(this.myHost.SysLogonInfo.TraderID);

                //信息有效
                if (responseVO != null && responseVO.RetCode == 0)
                {
                    // Passing the check marks the session logged in, so Dispose will send a
                    // Logoff.
                    bResult = true;
                    isLogin = true;
                    info = "通过身份验证！";
                }
                //说明信息有误
                else
                {
                    // The server's RetMessage is appended; GetForm later wraps this text again.
                    info = "没配权限或登录已超时！" + responseVO.RetMessage;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }

            return bResult;
        }

        /// <summary>
        /// 交易系统Logoff
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private bool Logoff(ref string info)
        {
            // Uses the current tradeLibrary and TraderID without choosing a new line; Dispose is
            // its only caller here.
            bool bResult = false;
            //判断一下需要的插件拥有者、通讯对象，要是为空就没法做下一步操作了。插件拥有者由主插件监控平台提供
            if (this.myHost == null)
            {
                info = "没有发现插件拥有者，注销失败！";
                return bResult;
            }
            if (this.tradeLibrary == null)
            {
                info = "没有初始化通讯对象，退出失败！";
                return bResult;
            }

            try
            {
                //发送数据，获取返回注销的信息
                TradeInterface.Zenvovel.DataVO.ResponseVO responseVO = tradeLibrary.Logoff(this.myHost.SysLogonInfo.TraderID);

                //信息有效
                if (responseVO != null && responseVO.RetCode == 0)
                {
                    // Only RetCode 0 counts as a successful logoff.
                    bResult = true;
                    info = "注销成功！";
                }
                //说明信息有误
                else
                {
                    info = "注销失败！" + responseVO.RetMessage;
                }
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }

            return bResult;
        }

        /// <summary>
        /// 设置窗体类
        /// </summary>
        public Form GetForm(bool isLoad, ref string info)
        {
            // With isLoad false, the pre-login form is returned without any server call or
            // settings check.
            if (isLoad == false)
            {
                return this.myPreLoginForm;
            }
            // The host's Trade section is required; without it info is set and null is returned.
            if (myHost.ConfigurationInfo.getSection("Trade") == null)
            {
                info = "交易系统没有发现配置信息！";
                return null;
            }
            // CheckUser runs on every call with isLoad true, even when a cached window exists, and
            // it rebuilds tradeLibrary. Global.TradeLibrary is reassigned only inside the block
            // that creates a new window.
            if (CheckUser(ref info))
            {
                // A window is built only when none exists or the previous one was disposed.
                if ((this.myLoginedForm == null) || (this.myLoginedForm.IsDisposed))
                {
                    // The host's Trade settings, resources, credentials and the current library
                    // are copied into Global statics before MainForm is constructed. setScreenSize
                    // records the working area there as well.
                    Global.HTConfig = myHost.ConfigurationInfo.getSection("Trade");
                    Global.M_ResourceManager = this.myHost.SysResourceManager;
                    Global.UserID = this.myHost.SysLogonInfo.TraderID;
                    Global.Password = this.myHost.SysLogonInfo.Password;
                    Global.RegisterWord = this.myHost.SysLogonInfo.RegisterWord;
                    Global.TradeLibrary = this.tradeLibrary;
                    this.setScreenSize();

                    try
                    {
                        // The last toolStrip item is removed after construction, so the window
                        // must have at least one item.
                        MainForm mainForm = new MainForm();
                        //设置插件的窗体样式标记
                        TradeClientAppSell.Library.InterFace.TopLevel = false;
                        //去掉 用户信息
                        mainForm.toolStrip.Items.RemoveAt(mainForm.toolStrip.Items.Count - 1);
                        // Minute-line, K-line and lock requests from the window are passed to the
                        // host through Feedback.
                        mainForm.MinLineEvent+=new TradeClientAppSell.Library.InterFace.CommodityInfoEventHander(mainForm_MinLineEvent);
                        mainForm.KLineEvent +=new TradeClientAppSell.Library.InterFace.CommodityInfoEventHander(mainForm_KLineEvent);
                        mainForm.LockFormEvent+=new EventHandler(mainForm_LockFormEvent);
                        //换服务
                        mainForm.ChangeServerEvent += new EventHandler(mainForm_ChangeServerEvent);
                        // If construction throws, info holds the error and myLoginedForm keeps its
                        // old value, which may be null or a disposed form.
                        this.myLoginedForm = mainForm;
                    }
                    catch (Exception ex)
                    {
                        info = ex.Message;
                    }
                }

                // Returns the cached window, the new one, or, if construction failed, whatever was
                // stored before.
                return this.myLoginedForm;
            }
            else
            {
                // The reason CheckUser put in info is kept and wrapped with the plugin's display
                // text.
                info = "没有权限登录" + this.myText + "错误原因：" + info;
                return null;
            }
        }

        /// <summary>
        /// Switching servers selects a new IP and rebuilds tradeLibrary, which the window then uses
        /// through Global.TradeLibrary.
        /// </summary>
        void mainForm_ChangeServerEvent(object sender, EventArgs e)
        {
            //线路选择控件，获取IP
            ip = cl.GainLine();

            //获取接入路径
            GetCommunicationUrl(curServer, ip);
            // The window gets the rebuilt library through Global.TradeLibrary; curServer is
            // unchanged, so only the IP differs.
            Global.TradeLibrary = this.tradeLibrary;

            // Records which line the server change moved to.
            WriteLog.WriteMsg(@"mainForm_ChangeServerEvent: -------------------" + ip);
        }

        void mainForm_LockFormEvent(object sender, EventArgs e)
        {
            // Lock requests go to the host under the name "LockTradeForm" with content "Lock"; the
            // host decides what locking means.
            PluginCommunicateInfo pci = new PluginCommunicateInfo();
            pci.InfoName = "LockTradeForm";
            pci.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;
            pci.InfoContent = "Lock";
            myHost.Feedback(pci, this);
        }

        void mainForm_KLineEvent(object sender, TradeClientAppSell.Library.InterFace.CommodityInfoEventArgs e)
        {
            PluginCommunicateInfo pci = new PluginCommunicateInfo();
            // The event's own name and commodity code are forwarded unchanged, so the host tells
            // K-line from minute-line by InfoName.
            pci.InfoName = e.EventInfo;
            pci.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;
            pci.InfoContent = e.CommodityCode;
            myHost.Feedback(pci, this);        
        }

        void mainForm_MinLineEvent(object sender, TradeClientAppSell.Library.InterFace.CommodityInfoEventArgs e)
        {
            // Same message shape as the K-line handler; only the source event differs.
            PluginCommunicateInfo pci = new PluginCommunicateInfo();
            pci.InfoName = e.EventInfo;
            pci.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;
            pci.InfoContent = e.CommodityCode;
            myHost.Feedback(pci, this);
        }

        /// <summary>
        /// 获得屏幕大小
        /// </summary>
        /// <returns></returns>
        private ScreenSize getScreenSize()
        {
            // A temporary Form1 is created only so Screen can report the working area of the
            // monitor it would appear on, and it is disposed at once.
            Form1 form1 = new Form1();
            System.Drawing.Rectangle rect = Screen.GetWorkingArea(form1);
            form1.Dispose();
            int width = rect.Width;
            int hight = rect.Height;
            ScreenSize ScreenSize = new ScreenSize();
            ScreenSize.width = width;
            ScreenSize.hight = hight;
            return ScreenSize;
        }       

        /// <summary>
        /// 设置屏幕大小
        /// </summary>
        /// <param name="screenSize"></param>
        private void setSize(ScreenSize screenSize)
        {
            // Only a width of exactly 800 triggers the warning, whatever the height.
            if (screenSize.width == 800)
            {
                MessageBox.Show("不建议使用800*600分辨率","提示");
            }

            // The working-area size is stored in Global statics, not returned.
            Global.screenWidth = screenSize.width;
            Global.screenHight = screenSize.hight;  
        }


        private void setScreenSize()
        {
            // Reads the working area and stores it; GetForm calls this just before building a new
            // window.
            this.setSize(this.getScreenSize());
        }

        /// <summary>
        /// Plain holder for the working-area width and height passed from getScreenSize to setSize.
        /// </summary>
        private class ScreenSize
        {
            public int width;

            public int hight;
        }
        /// <summary>
        /// 接收消息
        /// </summary>
        /// <param name="pluginCommunicateInfo">插件信息类</param>
        /// <param name="Plugin">插件接口</param>
        public void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin)
        {
            // Only HQSelCommodity messages of type SERVER_SENDCLIENT are handled; every other
            // message is ignored.
            if (pluginCommunicateInfo.InfoName.Equals("HQSelCommodity") && pluginCommunicateInfo.InfoType.Equals(PluginInfoType.SERVER_SENDCLIENT))
            {
                try
                {
                    // Fields default to empty strings, so any missing element below leaves its
                    // value empty.
                    string code = string.Empty, b = string.Empty, s = string.Empty;
                    XmlDocument doc = new XmlDocument();
                    // LoadXml throws on malformed content; the catch below logs it and the message
                    // is dropped.
                    doc.LoadXml(pluginCommunicateInfo.InfoContent);
                    // Each value is read from a fixed child of the root element, and each is
                    // optional.
                    if (doc.SelectSingleNode("/ZENVOVEL/COMMODITYID") != null)
                    {
                        code = doc.SelectSingleNode("/ZENVOVEL/COMMODITYID").InnerText;
                    }
                    if (doc.SelectSingleNode("/ZENVOVEL/BUYPRICE") != null)
                    {
                        b = doc.SelectSingleNode("/ZENVOVEL/BUYPRICE").InnerText;
                    }
                    if (doc.SelectSingleNode("/ZENVOVEL/SELLPRICE") != null)
                    {
                        s = doc.SelectSingleNode("/ZENVOVEL/SELLPRICE").InnerText;
                    }

                    // Before a logged-in window exists, the selection is discarded.
                    if (myLoginedForm != null)
                    {
                        MainForm mf = (MainForm)myLoginedForm;
                        // Both prices are parsed with a default argument of 0 before being passed
                        // to the window together with the commodity code.
                        mf.SetOrderInfo(code, Tools.StrToFloat(b, 0), Tools.StrToFloat(s, 0));
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged with the plugin's text and not rethrown to the host.
                    WriteLog.WriteMsg(this.Text + "接受消息，发生异常，异常内容：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // Each window is closed through CloseMainForm only if it exists and is not already
            // disposed.
            if (myPreLoginForm != null && !(myPreLoginForm.IsDisposed))
            {//关闭创建的子窗口
                MainForm mf = (MainForm)myPreLoginForm;
                mf.CloseMainForm();
            }
            if (myLoginedForm != null && !(myLoginedForm.IsDisposed))
            {//关闭创建的子窗口
                MainForm mf = (MainForm)myLoginedForm;
                mf.CloseMainForm();
            }
            
            // Logoff is sent only after a successful Logon or CheckUser; a failure is only logged
            // and does not stop disposal.
            if (isLogin)
            {
                string info = string.Empty;
                bool bResult = Logoff(ref info);
                if (!bResult)
                {
                    WriteLog.WriteMsg(this.myText + "注销用户时发生错误，错误信息：" + info);
                }
            }

            // The trade library is disposed after the logoff above has been sent through it.
            if (this.tradeLibrary != null)
            {
                this.tradeLibrary.Dispose();
            }
        }
    }
}
