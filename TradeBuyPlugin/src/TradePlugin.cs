/*
 * Implements a host plugin that reads its settings from the host's configuration XML, picks a
 * server entry and a network line, and builds a trade communication object for the resulting URL.
 * Initialize must run first. It fills in the server list, the port and the line chooser. Logon,
 * chgPWD, GetForm and the change-server handler reuse these whenever they pick a fresh line and
 * rebuild the communication object through GetCommunicationUrl. After a successful permission
 * check, GetForm copies the host's logon data and that object into static Global fields and builds
 * one main trading form, whose chart, lock and server events are forwarded back to the host.
 * AcceptInfo pushes selected commodity prices into that form, and Dispose closes the forms, logs
 * off when a login or check succeeded, and disposes the communication object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Xml;
using System.Collections;
using ToolsLibrary.util;
using PluginInterface;
using HttpTrade.Zenvovel.MEBS.Lib;
using TradeInterface.Zenvovel.DataVO;
using TradeClientAppSell;
using TradeClientAppSell.Library;
using PreventAttack;

namespace TradeBuyPlugin
{
    /// <summary>
    /// Holds per-instance connection state: the chosen server index and list node, the current line
    /// address and the TradeLibrary instance, which GetCommunicationUrl replaces on each call.
    /// </summary>
    public class TradePlugin : IPlugin
    {
        #region 插件

        #region 插件内变量

        /// <summary>
        /// Identity values reported to the host through the read-only properties below; of these
        /// only myText, myIsEnable and myDisplayType change, and only inside Initialize.
        /// </summary>
        private int myPluginNO = 2;
        private string myName = "TradeBuy";
        private string myConfigFileName = "TradePlugin.xml";
        private string myDescription = "远期交易系统插件";
        private string myAuthor = "李明";
        private string myText = string.Empty;
        private bool myIsEnable = true;
        private bool myIsNeedLoad = true;
        private PluginInterface.DisplayTypes myDisplayType = DisplayTypes.TabPage;
        /// <summary>
        /// Assigned by the host through the Host property; Initialize disables the plugin when it
        /// is null or has no config entry under myName.
        /// </summary>
        private IPluginHost myHost = null;
        private Form myPreLoginForm = null;
        private Form myloggedForm = null;
        /// <summary>
        /// myIpAddress, myPort and myCommunicationUrl are rewritten by every GetCommunicationUrl
        /// call; myPort keeps its previous value, 0 at first, when the chosen server node has no
        /// Port element.
        /// </summary>
        private string myIpAddress = string.Empty;
        private int myPort;
        private string myCommunicationUrl = string.Empty;
        /// <summary>
        /// URL scheme prefix, replaced by the Http element when present and prepended as is, so
        /// configured text must carry its own separator such as the double slash.
        /// </summary>
        private string strHttp = "http://";
        private string strEnable = string.Empty;
        private string strText = string.Empty;
        private string strCommunicationUrl = string.Empty;
        /// <summary>
        /// Replaced by a new instance on every GetCommunicationUrl call, so any holder of an
        /// earlier reference, such as Global.TradeLibrary, has to be updated after a line change.
        /// </summary>
        private TradeLibrary tradeLibrary;
        /// <summary>
        /// Only ever set to true, by a successful Logon or CheckUser; Dispose uses it to decide
        /// whether to send a logoff.
        /// </summary>
        private bool isLogin;
        #endregion

        #region 外部接口

        /// <summary>
        ///  插件类型描述
        /// </summary>
        public string Description
        {
            get { return myDescription; }
        }

        /// <summary>
        /// 插件作者
        /// </summary>
        public string Author
        {
            get { return myAuthor; }
        }

        /// <summary>
        /// 插件宿主
        /// </summary>
        public PluginInterface.IPluginHost Host
        {
            // Must be set before Initialize; Initialize, Logon, GetForm and the event handlers all
            // read it.
            get { return myHost; }
            set { myHost = value; }
        }

        /// <summary>
        /// 插件编号
        /// </summary>
        public int PluginNO
        {
            get { return myPluginNO; }
        }

        /// <summary>
        /// 插件名调
        /// </summary>
        public string Name
        {
            get { return myName; }
        }

        /// <summary>
        /// 配置文件
        /// </summary>
        public string ConfigFileName
        {
            get { return myConfigFileName; }
        }

        /// <summary>
        /// 插件版本
        /// </summary>
        public string Version
        {
            //显示交易程序集的版本
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString() + "[" + TradeClientAppSell.Library.InterFace.AssemblyVersion + "]"; }
        }

        /// <summary>
        /// 显示名调文本
        /// </summary>
        public string Text
        {
            get { return myText; }
        }

        /// <summary>
        /// 插件是否是Enable
        /// </summary>
        public bool IsEnable
        {
            get { return myIsEnable; }
        }

        /// <summary>
        /// 插件是否运行启动时即载入
        /// </summary>
        public bool IsNeedLoad
        {
            get { return myIsNeedLoad; }
        }


        /// <summary>
        /// 插件显示方式
        /// </summary>
        public DisplayTypes DisplayType
        {
            get { return myDisplayType; }
        }

        /// <summary>
        /// 通讯的IP地址
        /// </summary>
        public string IpAddress
        {
            get { return myIpAddress; }
        }

        /// <summary>
        /// 通讯的通讯端口
        /// </summary>
        public int Port
        {
            get { return myPort; }
        }

        /// <summary>
        /// 通讯的完整URL
        /// </summary>
        public string CommunicationUrl
        {
            get { return myCommunicationUrl; }
        }

        #endregion
        #endregion

        /// <summary>
        /// Does no work; all setup happens in Initialize once the host has assigned Host.
        /// </summary>
        public TradePlugin()
        {
        }

        #region IPlugin 成员

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // The chooser is created before the config check, so it exists even when Initialize
            // returns early with the plugin disabled, though it is then never initialized.
            cl = new ChooseLine();

            // Primary and standby line files for each network, resolved against the current
            // working directory; each pair is handed to ChooseLine.Initialization below.
            filePath = System.Environment.CurrentDirectory + "/IpConfig.buf";
            standbyFilePath = System.Environment.CurrentDirectory + "/StandbyIpConfig.buf";
            netFilePath = System.Environment.CurrentDirectory + "/NetIpConfig.buf";
            netStandbyFilePath = System.Environment.CurrentDirectory + "/NetStandbyIpConfig.buf";

            //读取配置文件，初始化相关内容
            XmlDocument xdConfigInfo = null;

            // The host keeps one PluginConfigInfo per plugin keyed by name; a missing entry yields
            // null through the ?. operator and leads to the disabled return below.
            if (myHost != null && myHost.HtConfigInfo != null)//应从主配置文件ConfigInfo中取
                xdConfigInfo = ((PluginConfigInfo)myHost.HtConfigInfo[myName])?.XmlDoc;

            if (xdConfigInfo == null)
            {
                myIsEnable = false;
                return;
            }

            #region 读取配置文件

            // Each optional element below overrides its default only when present, and its text is
            // trimmed.
            XmlElement xmlRoot = (XmlElement)xdConfigInfo.SelectSingleNode("ConfigInfo");

            if (xmlRoot.SelectSingleNode("Enable") != null)
            {
                strEnable = xmlRoot.SelectSingleNode("Enable").InnerText.Trim();
            }
            if (xmlRoot.SelectSingleNode("Text") != null)
            {
                strText = xmlRoot.SelectSingleNode("Text").InnerText.Trim();
            }
            if (xmlRoot.SelectSingleNode("Http") != null)
            {
                strHttp = xmlRoot.SelectSingleNode("Http").InnerText.Trim();
            }
            if (xmlRoot.SelectSingleNode("CommunicationUrl") != null)
            {
                strCommunicationUrl = xmlRoot.SelectSingleNode("CommunicationUrl").InnerText.Trim();
            }

            if (xmlRoot.SelectSingleNode("CurTelecomServer") != null)
            {
                strCurTelecomServer = xmlRoot.SelectSingleNode("CurTelecomServer").InnerText.Trim();
            }

            if (xmlRoot.SelectSingleNode("CurNetcomServer") != null)
            {
                strCurNetcomServer = xmlRoot.SelectSingleNode("CurNetcomServer").InnerText.Trim();
            }
            if (xmlRoot.SelectSingleNode("DisplayTypes") != null)
            {
                // The element text must parse as an integer, otherwise int.Parse throws out of
                // Initialize; the number is cast directly to DisplayTypes.
                myDisplayType = (DisplayTypes)(int.Parse(xmlRoot.SelectSingleNode("DisplayTypes").InnerText.Trim()));
            }

            #endregion

            #region 初始化变量


            // Once a config is found, IsEnable follows the Enable element instead of keeping its
            // initial true.
            myIsEnable = Tools.StrToBool(strEnable);
            myText = strText;

            // myHost is non-null here, because a null host leaves xdConfigInfo null and returns
            // above.
            Hashtable htSys = myHost.ConfigurationInfo.getSection("Systems");
            int netType = Tools.StrToInt((string)htSys["CurServer"]);
            // CurServer 0 selects the telecom server list and files; any other value selects the
            // netcom ones. The same value picks the line files further down, so both choices stay
            // paired.
            if (netType == 0)
            {
                curServer = Tools.StrToInt(strCurTelecomServer);
                xnAllServer = xmlRoot.SelectSingleNode("AllTelecomServer");
            }
            else
            {
                curServer = Tools.StrToInt(strCurNetcomServer);
                xnAllServer = xmlRoot.SelectSingleNode("AllNetcomServer");
            }

            // -1, the field default, means no fixed server, so an index is drawn uniformly from
            // the children of the chosen list; with three servers, Next(3) gives 0, 1 or 2.
            if (curServer == -1)
            {
                Random r = new Random();
                curServer = r.Next(xnAllServer.ChildNodes.Count);
            }
            // This first call runs with ip still empty. Its job is to read the chosen server's
            // Port, which ChooseLine.Initialization needs next; the URL and TradeLibrary it builds
            // have no host part and are replaced below.
            GetCommunicationUrl(curServer, ip);

            if (netType == 0)
            {
                cl.Initialization(filePath, standbyFilePath, this.Port);
            }
            else
            {
                cl.Initialization(netFilePath, netStandbyFilePath, this.Port);
            }

            #endregion

            #region 线路选择
            // With the chooser ready, GainLine supplies the address, and the second call rebuilds
            // the URL and TradeLibrary for it.
            ip = cl.GainLine();
            GetCommunicationUrl(curServer, ip);
            #endregion
        }

        #region 线路选择
        /// <summary>
        /// Last address returned by ChooseLine.GainLine; empty until Initialize reaches line
        /// selection.
        /// </summary>
        private string ip = string.Empty;
        string filePath = string.Empty;
        string standbyFilePath = string.Empty;
        string netFilePath = string.Empty;
        string netStandbyFilePath = string.Empty;

        private ChooseLine cl;
        /// <summary>
        /// Telecom or netcom server list node picked in Initialize; its children are indexed by
        /// curServer.
        /// </summary>
        XmlNode xnAllServer;
        private string strCurTelecomServer = string.Empty;
        private string strCurNetcomServer = string.Empty;
        private int curServer = -1;  //默认
        private void GetCommunicationUrl(int curServer, string ip)
        {
            myIpAddress = ip;
            XmlElement xeTemp = (XmlElement)xnAllServer.ChildNodes[curServer];
            if (xeTemp.SelectSingleNode("Port") != null)
            {
                myPort = Tools.StrToInt(xeTemp.SelectSingleNode("Port").InnerText.Trim());
            }

            myCommunicationUrl = strHttp + myIpAddress + ":" + myPort + "/" + strCommunicationUrl;

            // Global.IsWriteLog is assigned before the new library copies it, so both hold the
            // same flag.
            TradeClientAppSell.Library.Global.IsWriteLog = Tools.StrToBool((string)myHost.ConfigurationInfo.getSection("Trade")["IsWriteLog"]);
            tradeLibrary = new TradeLibrary();
            tradeLibrary.CommunicationUrl = myCommunicationUrl;

            tradeLibrary.MyEncrypthelper = myHost.MyEncryptHelper;
            tradeLibrary.IsWriteLog = TradeClientAppSell.Library.Global.IsWriteLog;
            tradeLibrary.Initialize();
        }


        #endregion

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="info">错误信息</param>
        /// <returns>登录成功则返回true，失败则返回false</returns>
        public bool Logon(ref string info)
        {
            // Returns false with info set when the host or library is missing; on success info is
            // left unchanged.
            bool bLogOn = false;

            if (myHost == null)
            {
                info = "没有发现插件拥有者，登录失败！";
                return bLogOn;
            }
            if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，登录失败！";
                return bLogOn;
            }

            try
            {
                #region 线路选择

                // Each logon asks ChooseLine for a line again and replaces the TradeLibrary, so
                // the request travels over the newly chosen address.
                ip = cl.GainLine();
                GetCommunicationUrl(curServer, ip);

                WriteLog.WriteMsg("Logon: -------------------" + ip);

                #endregion

                #region 客户端登陆


                // Credentials come from the host's SysLogonInfo; on RetCode 0 the response's
                // last-login, password-change and dialog fields are copied back into it.
                LogonRequestVO logoninfoVO = new LogonRequestVO();

                logoninfoVO.UserID = myHost.SysLogonInfo.TraderID;
                logoninfoVO.Password = myHost.SysLogonInfo.Password;
                logoninfoVO.RegisterWord = myHost.SysLogonInfo.RegisterWord;
                logoninfoVO.VersionInfo = myHost.SysLogonInfo.VersionInfo;
                LogonResponseVO logonResponseVO = tradeLibrary.Logon(logoninfoVO);
                if ((logonResponseVO != null) && (logonResponseVO.RetCode == 0))
                {
                    bLogOn = true;
                    isLogin = true;
                    myHost.SysLogonInfo.LastTime = logonResponseVO.LastTime;
                    myHost.SysLogonInfo.LastIP = logonResponseVO.LastIP;
                    myHost.SysLogonInfo.ChgPWD = logonResponseVO.ChgPWD;
                    myHost.SysLogonInfo.EnabledFlag = logonResponseVO.EnabledFlag;
                    myHost.SysLogonInfo.DialogMsg = logonResponseVO.DialogMsg;
                    myHost.SysLogonInfo.DialogTitle = logonResponseVO.DialogTitle;
                    myHost.SysLogonInfo.OpenUrl = logonResponseVO.OpenUrl;
                    myHost.SysLogonInfo.BtnOneMessage = logonResponseVO.BtnOneMessage;
                    myHost.SysLogonInfo.BtnTwoMessage = logonResponseVO.BtnTwoMessage;
                    myHost.SysLogonInfo.BtnOneType = logonResponseVO.BtnOneType;
                    myHost.SysLogonInfo.BtnTwoType = logonResponseVO.BtnTwoType;
                }
                else
                {
                    info = "登录失败！" + logonResponseVO.RetMessage;
                }
                #endregion
            }
            catch (Exception x)
            {
                // Any exception, including one from line selection, becomes the info text, and the
                // result stays false.
                info = x.Message;
            }

            return bLogOn;
        }

        /// <summary>
        /// Picks a fresh line and rebuilds the library, then sends the trader ID with the old and
        /// new passwords. The result is true only when RetCode is 0, and info holds a result
        /// message either way. Line selection runs outside the try block, so its exceptions reach
        /// the caller.
        /// </summary>
        public bool chgPWD(string newPWD, string oldPWD, ref string info)
        {
            #region 线路选择

            ip = cl.GainLine();
            GetCommunicationUrl(curServer, ip);

            WriteLog.WriteMsg("CheckUser: -------------------" + ip);

            #endregion

            bool bLogOn = false;
            if (myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";

                return bLogOn;
            }
            if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";

                return bLogOn;
            }

            try
            {
                #region 密码修改验证

                ChgPwdRequestVO chgPwdRequestVO = new ChgPwdRequestVO();

                chgPwdRequestVO.UserID = myHost.SysLogonInfo.TraderID;
                chgPwdRequestVO.OldPassword = oldPWD;
                chgPwdRequestVO.NewPassword = newPWD;

                TradeInterface.Zenvovel.DataVO.ResponseVO chgPwdResponseVO = tradeLibrary.ChangePwd(chgPwdRequestVO);

                if (chgPwdResponseVO.RetCode == 0)
                {
                    bLogOn = true;
                    info = "密码修改信息：" + "成功！";
                }
                else
                {
                    info = "密码修改信息："+"失败！原因："+ chgPwdResponseVO.RetMessage;
                }
                

                #endregion
            }
            catch (Exception x)
            {
                info = x.Message;
            }
            return bLogOn;
        }
        /// <summary>
        /// 检查用户权限
        /// </summary>
        /// <param name="info">错误</param>
        /// <returns></returns>
        private bool CheckUser(ref string info)
        {
            // Asks the server whether the host's trader ID is authorized. Success also marks the
            // plugin as logged in, so Dispose will send a logoff later.
            bool bLogOn = false;
            if (myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";

                return bLogOn;
            }
            if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";

                return bLogOn;
            }

            try
            {
                #region 客户端权限验证


                TradeInterface.Zenvovel.DataVO.ResponseVO responseVO = tradeLibrary.CheckUser(myHost.SysLogonInfo.TraderID);

                if ((responseVO != null) && (responseVO.RetCode == 0))
                {
                    bLogOn = true;
                    isLogin = true;
                    info = "通过身份验证！";
                }
                else
                {
                    info = "没配权限或登录已超时！"+ responseVO.RetMessage;
                }

                #endregion
            }
            catch (Exception x)
            {
                info = x.Message;
            }
            return bLogOn;
        }
        /// <summary>
        /// 注销
        /// </summary>
        /// <param name="info">错误信息</param>
        /// <returns>成功返回true,失败返回false</returns>
        private bool Logoff(ref string info)
        {
            // Called only from Dispose; sends a logoff for the host's trader ID through the
            // current library instance.
            bool bLogOff = false;
            if (myHost == null)
            {
                info = "没有发现插件拥有者，注销失败！";

                return bLogOff;
            }
            if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，退出失败！";

                return bLogOff;
            }

            try
            {
                #region 客户端退出


                TradeInterface.Zenvovel.DataVO.ResponseVO responseVO = tradeLibrary.Logoff(myHost.SysLogonInfo.TraderID);

                if ((responseVO != null) && (responseVO.RetCode == 0))
                {
                    bLogOff = true;
                    info = "注销成功！";
                }
                else
                {
                    info = "注销失败！" + responseVO.RetMessage;
                }
                #endregion
            }
            catch (Exception x)
            {
                info = x.Message;
            }
            return bLogOff;
        }
        /// <summary>
        /// 获取相应的界面
        /// </summary>
        /// <param name="isLoad">那本界面</param>
        /// <param name="info">错误信息</param>
        /// <returns>界面</returns>
        public Form GetForm(bool isLoad, ref string info)
        {
            // false returns the pre-login form field as is; true runs the permission check and
            // builds or reuses the logged-in form.
            if (isLoad == false)
            {
                return myPreLoginForm;
            }
            else
            {
                #region 生成登陆后界面

                // Without a Trade section, neither the check nor the form is attempted.
                if (myHost.ConfigurationInfo.getSection("Trade") == null)
                {
                    info = "交易系统没有发现配置信息！";
                    return null;
                }
                // CheckUser runs on every call, so an existing form is returned only while the
                // server still accepts the trader.
                if (CheckUser(ref info))
                {
                    // A new MainForm is built only when none exists or the previous one was
                    // disposed; otherwise the same instance is returned.
                    if ((myloggedForm == null) || myloggedForm.IsDisposed)
                    {


                        // These static Global fields are filled from the host's Trade section,
                        // resource manager and logon data before MainForm is constructed, and they
                        // also receive the current TradeLibrary.
                        TradeClientAppSell.Library.Global.HTConfig = myHost.ConfigurationInfo.getSection("Trade");

                        TradeClientAppSell.Library.Global.M_ResourceManager = myHost.SysResourceManager;

                        TradeClientAppSell.Library.Global.UserID = myHost.SysLogonInfo.TraderID;

                        TradeClientAppSell.Library.Global.Password = myHost.SysLogonInfo.Password;

                        TradeClientAppSell.Library.Global.RegisterWord = myHost.SysLogonInfo.RegisterWord;


                        TradeClientAppSell.Library.Global.TradeLibrary = tradeLibrary;

                        // The screen working area is stored into Global before the form is
                        // created.
                        setScreenSize();//分辨率设置
                        try
                        {
                            MainForm mainForm = new MainForm();
                            InterFace.TopLevel = false;
                            // Drops the last toolbar button, so the toolbar must hold at least one
                            // item. On an empty toolbar RemoveAt(-1) throws, the catch below
                            // sets info and myloggedForm is not assigned.
                            mainForm.toolStrip.Items.RemoveAt(mainForm.toolStrip.Items.Count - 1);

                            // The chart, lock and change-server events are wired to handlers that
                            // forward requests to the host or switch lines.
                            mainForm.MinLineEvent += new InterFace.CommodityInfoEventHander(mainForm_MinLineEvent);
                            mainForm.KLineEvent += new InterFace.CommodityInfoEventHander(mainForm_KLineEvent);
                            mainForm.LockFormEvent += new EventHandler(mainForm_LockFormEvent);
                            mainForm.ChangeServerEvent += new EventHandler(mainForm_ChangeServerEvent);
                            myloggedForm = mainForm;
                        }
                        catch (Exception x)
                        {
                            // On failure info holds the error and the current myloggedForm is
                            // returned, which may be null or disposed.
                            info = x.Message;
                        }
                    }
                    return myloggedForm;
                }
                else
                {
                    // The check's own message is appended after the plugin text, so the caller
                    // sees both.
                    info = "没有权限登录" + myText + "错误原因：" + info;
                    return null;
                }
                #endregion
            }

        }

        /// <summary>
        /// Switches to a newly gained line; because GetCommunicationUrl replaces the TradeLibrary,
        /// the new instance is assigned to Global again so Global.TradeLibrary refers to the
        /// current one.
        /// </summary>
        private void mainForm_ChangeServerEvent(object sender, EventArgs e)
        {
            #region 线路选择
            ip = cl.GainLine();
            GetCommunicationUrl(curServer, ip);
            TradeClientAppSell.Library.Global.TradeLibrary = tradeLibrary;

            WriteLog.WriteMsg("mainForm_ChangeServerEvent: -------------------" + ip);

            #endregion
        }

        /// <summary>
        /// Sends a LockTradeForm request with content Lock to the host through Feedback; what the
        /// lock does is left to the host.
        /// </summary>
        private void mainForm_LockFormEvent(object sender, EventArgs e)
        {
            //锁定行情界面
            PluginCommunicateInfo fromInfo = new PluginCommunicateInfo();

            fromInfo.InfoName = "LockTradeForm";
            fromInfo.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;

            fromInfo.InfoContent = "Lock";

            myHost.Feedback(fromInfo, this);
        }

        /// <summary>
        /// Forwards the event's info name and commodity code to the host as a client request, for
        /// the K-line chart named in the original comment.
        /// </summary>
        private void mainForm_KLineEvent(object sender, TradeClientAppSell.Library.InterFace.CommodityInfoEventArgs e)
        {
            //打开k线图
            PluginCommunicateInfo fromInfo = new PluginCommunicateInfo();

            fromInfo.InfoName = e.EventInfo;
            fromInfo.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;

            fromInfo.InfoContent = e.CommodityCode;

            myHost.Feedback(fromInfo, this);
        }

        /// <summary>
        /// Same forwarding as the K-line handler, used for the time-share chart.
        /// </summary>
        private void mainForm_MinLineEvent(object sender, TradeClientAppSell.Library.InterFace.CommodityInfoEventArgs e)
        {
            //打开分时图
            PluginCommunicateInfo fromInfo = new PluginCommunicateInfo();

            fromInfo.InfoName = e.EventInfo; ;
            fromInfo.InfoType = PluginInfoType.CLIENT_REQUESTSERVER;

            fromInfo.InfoContent = e.CommodityCode;

            myHost.Feedback(fromInfo, this);
        }

        /// <summary>
        /// 获取当前用户窗口在屏幕的大小
        /// </summary>
        /// <returns></returns>
        private ScreenSize getScreenSize()
        {
            //获取系统屏幕的大小
            Form1 form1 = new Form1();
            // A temporary Form1 is created only so GetWorkingArea can report the working area of
            // the screen it belongs to, and it is disposed right after.
            System.Drawing.Rectangle rect = Screen.GetWorkingArea(form1);
            form1.Dispose();
            int sWidth = rect.Width;
            int sHeight = rect.Height;

            ScreenSize screenSize = new ScreenSize();
            screenSize.width = sWidth;
            screenSize.hight = sHeight;


            return screenSize;
        }

        /// <summary>
        /// 用户界面大小设置
        /// </summary>
        /// <param name="screenSize"></param>
        private void setSize(ScreenSize screenSize)
        {
            // Only an exact width of 800 triggers the warning box; the size is stored in Global
            // either way, so a 1024-wide area is stored silently.
            if (screenSize.width == 800)
            {
                System.Windows.Forms.MessageBox.Show("不建议使用800*600分辨率", "提示");
            }
            Global.screenWidth = screenSize.width;
            Global.screenHight = screenSize.hight;
        }


        /// <summary>
        /// 设置窗口大小
        /// </summary>
        private void setScreenSize()
        {
            // Called from GetForm just before MainForm is created.
            setSize(getScreenSize());
        }

        #region 窗口大小类
        /// <summary>
        /// 窗口大小类
        /// </summary>
        private class ScreenSize
        {
            /// <summary>
            /// Working-area width and height in pixels, as read in getScreenSize.
            /// </summary>
            public int width;
            public int hight;
        }
        #endregion
        /// <summary>
        /// 接受插件输入
        /// </summary>
        /// <param name="pluginCommunicateInfo">插件发送到本插件的消息</param>
        /// <param name="Plugin">消息的发送端插件</param>
        public void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin)
        {
            // Only a HQSelCommodity message sent as SERVER_SENDCLIENT is handled; every other
            // message is ignored.
            if (pluginCommunicateInfo.InfoName.Equals("HQSelCommodity") && pluginCommunicateInfo.InfoType == PluginInfoType.SERVER_SENDCLIENT)
            {
                try
                {
                    string commodityId = string.Empty;
                    string buyPrice = string.Empty;
                    string sellPrice = string.Empty;

                    XmlDocument xmlDoc = new XmlDocument();
                    // Clearing XmlResolver stops the loader from fetching external DTDs or
                    // entities referenced by the incoming text.
                    xmlDoc.XmlResolver = null;

                    xmlDoc.LoadXml(pluginCommunicateInfo.InfoContent);

                    // Each missing element leaves its value empty; the prices are then converted
                    // with 0f as the fallback argument of StrToFloat.
                    if (xmlDoc.SelectSingleNode("/ZENVOVEL/COMMODITYID") != null)
                    {
                        commodityId = xmlDoc.SelectSingleNode("/ZENVOVEL/COMMODITYID").InnerText;
                    }
                    if (xmlDoc.SelectSingleNode("/ZENVOVEL/BUYPRICE") != null)
                    {
                        buyPrice = xmlDoc.SelectSingleNode("/ZENVOVEL/BUYPRICE").InnerText;
                    }
                    if (xmlDoc.SelectSingleNode("/ZENVOVEL/SELLPRICE") != null)
                    {
                        sellPrice = xmlDoc.SelectSingleNode("/ZENVOVEL/SELLPRICE").InnerText;
                    }

                    // Prices reach the logged-in form only after GetForm has built it, and the
                    // cast expects that form to be a MainForm.
                    if (myloggedForm != null)
                    {
                        MainForm mainForm = (MainForm)myloggedForm;
                        mainForm.SetOrderInfo(commodityId, Tools.StrToFloat(buyPrice, 0f), Tools.StrToFloat(sellPrice, 0f));
                    }
                }
                catch (Exception x)
                {
                    // Parse or form errors are only logged and are never passed back to the
                    // sending plugin.
                    WriteLog.WriteMsg(Text + "接受消息，发生异常，异常内容：" + x.ToString());
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            //保存交易界面里的数据
            if (myPreLoginForm != null && myPreLoginForm.IsDisposed == false)
            {
                // Each form is cast to MainForm and closed only when it exists and is not yet
                // disposed.
                MainForm mainForm = (MainForm)myPreLoginForm;
                mainForm.CloseMainForm();
            }
            if (myloggedForm != null && myloggedForm.IsDisposed == false)
            {
                MainForm mainForm = (MainForm)myloggedForm;
                mainForm.CloseMainForm();
            }

            // A logoff is sent only after a successful Logon or CheckUser; a failed logoff is
            // logged, and disposal continues.
            if (isLogin)
            {
                string info = string.Empty;

                bool logoff = Logoff(ref info);

                if (logoff == false)
                {
                    WriteLog.WriteMsg(myText + "注销用户时发生错误，错误信息：" + info);
                }
            }
            // The library is disposed last, after the logoff that still needs it.
            if (tradeLibrary != null)
            {
                tradeLibrary.Dispose();
            }
        }
        #endregion
    }
}
