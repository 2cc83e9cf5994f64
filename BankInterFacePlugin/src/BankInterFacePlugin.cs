/*
 * Runs a bank-interface plugin that reads its own section of the host configuration, picks a
 * server entry from a configured list, gets a network line from ChooseLine, and builds an HTTP
 * communication URL and a TradeLibrary client from them. Initialize has to run first, because it
 * sets the server list, the current server index and the line chooser that the other methods
 * depend on. Sign-in, rights checks, password changes and sign-out go through the TradeLibrary
 * client, and each reports its outcome as a bool result plus a message in a ref string. GetForm
 * returns browser forms for pages on the same host and port. Dispose closes those forms, signs the
 * trader out after a successful check or logon, and disposes the client.
 */
namespace BankInterFacePlugin
{
    using HttpTrade.Zenvovel.MEBS.Lib;
    using PluginInterface;
    using PreventAttack;
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using ToolsLibrary.util;

    /// <summary>
    /// Host must be set before Initialize: with no host, Initialize finds no configuration,
    /// disables the plugin and leaves the server list and URL unset.
    /// </summary>
    public class BankInterfacePlugin : IPlugin
    {
        /// <summary>
        /// Set by a successful Logon or CheckUser and never cleared in this class; Dispose reads it
        /// to decide whether to send a Logoff.
        /// </summary>
        private bool isLogin = false;

        /// <summary>
        /// Scheme prefix that the Http element can replace; it is joined directly to the address,
        /// so it has to include the "://" part.
        /// </summary>
        private string strHttp = "http://";
        /// <summary>
        /// Page paths appended right after host:port for the forms shown before and after sign-in;
        /// no separator is added, so a configured value needs its own leading slash.
        /// </summary>
        private string PreLoginUrl = "/money/main_1.jsp";
        private string LoginedUrl = "/money/main.jsp";
        /// <summary>
        /// Service path after host:port; GetCommunicationUrl inserts the slash itself, so this
        /// value should not start with one.
        /// </summary>
        private string strCommunicationUrl = String.Empty;
        /// <summary>
        /// Index into the children of xnAllServer; it stays -1 until Initialize sets it from
        /// configuration or picks one at random.
        /// </summary>
        private int curServer = -1;

        private int myPluginNO = 6;
        private string myName = "BankInterface";
        private string myConfigFileName = "BankInterface.xml";

        private string myDescription = "银行接口系统插件";
        private string myAuthor = "王明";
        private string myText = String.Empty;
        private bool myIsEnable = true;
        private bool myIsNeedLoad = true;
        private DisplayTypes myDisplayType;

        private Form myPreLoginForm;
        private Form myLoginedForm;

        /// <summary>
        /// Address, port and URL from the latest GetCommunicationUrl call, exposed through the
        /// IpAddress, Port and CommunicationUrl properties; myPort stays 0 until some server entry
        /// supplies a Port.
        /// </summary>
        private string myIpAddress = String.Empty;
        private int myPort;
        private string myCommunicationUrl = String.Empty;

        private IPluginHost myHost;
        /// <summary>
        /// Replaced on every GetCommunicationUrl call, so Logon, CheckUser, chgPWD and Logoff use
        /// the client built for the most recently chosen line.
        /// </summary>
        private TradeLibrary tradeLibrary;

        /// <summary>
        /// Supplies the line address; Initialize gives it the cache file paths and the port for the
        /// current network type.
        /// </summary>
        private ChooseLine cl;
        private string ip;
        /// <summary>
        /// Cache files under the working directory; Initialize passes the plain pair or the
        /// Net-prefixed pair to the line chooser.
        /// </summary>
        private string filePath;
        private string standbyFilePath;

        private string netFilePath;
        private string netStandbyFilePath;

        /// <summary>
        /// Server-list element chosen by network type in Initialize; each child is one server entry
        /// that may carry a Port element.
        /// </summary>
        private XmlNode xnAllServer = null;

        public string Description
        {
            get
            {
                return this.myDescription;
            }
        }

        public string Author
        {
            get
            {
                return this.myAuthor;
            }
        }

        public IPluginHost Host
        {
            get
            {
                return myHost;
            }
            set
            {
                myHost = value;
            }
        }

        public int PluginNO
        {
            get
            {
                return myPluginNO;
            }
        }

        public string Name
        {
            get
            {
                return this.myName;
            }
        }

        public string ConfigFileName
        {
            get
            {
                return myConfigFileName;
            }
        }

        /// <summary>
        /// Comes from the assembly that contains this class, so it follows that assembly's version
        /// attributes.
        /// </summary>
        public string Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        public string Text
        {
            get
            {
                return this.myText;
            }
        }

        public bool IsEnable
        {
            get
            {
                return this.myIsEnable;
            }
        }

        public bool IsNeedLoad
        {
            get
            {
                return this.myIsNeedLoad;
            }
        }

        public DisplayTypes DisplayType
        {
            get
            {
                return this.myDisplayType;
            }
        }

        public string IpAddress
        {
            get
            {
                return myIpAddress;
            }
        }

        public int Port
        {
            get
            {
                return myPort;
            }
        }

        public string CommunicationUrl
        {
            get
            {
                return myCommunicationUrl;
            }
        }

        #region 内部方法
        /// <summary>
        /// Rebuilds the communication URL and creates a new TradeLibrary each time, replacing the
        /// previous instance without disposing it. If the server entry has no Port, the last port
        /// read is kept.
        /// </summary>
        private void GetCommunicationUrl(int curServer, string ip)
        {
            this.myIpAddress = ip;

            // If curServer is past the end of the list, this yields null and the next line throws
            // a NullReferenceException.
            XmlElement xe = (XmlElement)xnAllServer.ChildNodes[curServer];
            if (xe.SelectSingleNode("Port") != null)
            {
                this.myPort = Tools.StrToInt(xe.SelectSingleNode("Port").InnerText.Trim());
            }

            myCommunicationUrl = strHttp + myIpAddress + ":" + myPort + "/" + strCommunicationUrl;

            // URL and encryption helper are set before Initialize, so the new client starts with
            // the current address and the host's helper.
            tradeLibrary = new TradeLibrary();
            tradeLibrary.CommunicationUrl = myCommunicationUrl;
            tradeLibrary.MyEncrypthelper = myHost.MyEncryptHelper;
            tradeLibrary.Initialize();
        }
        /// <summary>
        /// 检查权限
        /// </summary>
        /// <returns></returns>
        private bool CheckUser(ref string info)
        {
            // A line is chosen again on every check, so the address used here can differ from the
            // one the open forms were built with.
            ip = cl.GainLine();
            // The client is rebuilt before the host and client checks below, so those checks see
            // the new instance.
            GetCommunicationUrl(curServer, ip);
            WriteLog.WriteMsg("BankInterFacePlugin插件的CheckUser:                     " + ip);

            bool res = false;
            if (myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";
            }
            else if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";
            }
            else
            {
                try
                {
                    // Asks the server whether the host's trader ID may use this plugin; RetCode 0
                    // counts as success and any other code as failure.
                    TradeInterface.Zenvovel.DataVO.ResponseVO rVO = tradeLibrary.CheckUser(myHost.SysLogonInfo.TraderID);
                    if (rVO != null && rVO.RetCode == 0)
                    {
                        res = true;
                        // A successful rights check also sets isLogin, so Dispose will sign the
                        // trader out even if Logon was never called.
                        this.isLogin = true;
                        info = "通过身份验证！";
                    }
                    else
                    {
                        // The server's RetMessage is appended to the failure text so the caller
                        // can show the reason.
                        info = "没配权限或登录已超时！" + rVO.RetMessage;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the call becomes the message in info, and the result
                    // stays false.
                    info = ex.Message;
                }
            }

            return res;
        }

        /// <summary>
        /// 登录插件
        /// </summary>
        /// <returns></returns>
        public bool Logon(ref string info)
        {
            // The tradeLibrary check below sees the instance from an earlier call; the request
            // itself goes through the one rebuilt inside the try block.
            bool res = false;

            if (myHost == null)
            {
                info = "没有发现插件拥有者，登录失败！";
            }
            else if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，登录失败！";
            }
            else
            {
                try
                {
                    // A fresh line is chosen for every logon, so a retry may reach a different
                    // address from the first attempt.
                    ip = cl.GainLine();
                    GetCommunicationUrl(curServer, ip);
                    WriteLog.WriteMsg("BankInterFacePlugin插件的Logon:                     " + ip);

                    // Credentials come from the host's logon info, so the plugin signs in with the
                    // same trader ID and password as the host.
                    TradeInterface.Zenvovel.DataVO.LogonRequestVO lrVO = new TradeInterface.Zenvovel.DataVO.LogonRequestVO();
                    lrVO.UserID = myHost.SysLogonInfo.TraderID;
                    lrVO.Password = myHost.SysLogonInfo.Password;

                    TradeInterface.Zenvovel.DataVO.LogonResponseVO lrpVO = tradeLibrary.Logon(lrVO);
                    // Three outcomes: a zero RetCode signs in, a non-zero code reports the server
                    // message, and a null reply reports that no response came back.
                    if (lrpVO != null && lrpVO.RetCode == 0)
                    {
                        res = true;
                        this.isLogin = true;
                        // The server's last sign-in time, last IP and password-change flag are
                        // copied back to the host only on success.
                        myHost.SysLogonInfo.LastTime = lrpVO.LastTime;
                        myHost.SysLogonInfo.LastIP = lrpVO.LastIP;
                        myHost.SysLogonInfo.ChgPWD = lrpVO.ChgPWD;
                        info = "登录成功！";
                    }
                    else if (lrpVO != null)
                    {
                        info = string.Format("登录失败！{0}", lrpVO.RetMessage);
                    }
                    else
                    {
                        info = "没有返回包，登录失败！";
                    }
                }
                catch (Exception ex)
                {
                    info = ex.Message;
                }
            }

            return res;
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="newPWD"></param>
        /// <param name="oldPWD"></param>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool chgPWD(string newPWD, string oldPWD, ref string info)
        {
            bool res = false;

            if (myHost == null)
            {
                info = "没有发现插件拥有者，验证失败！";
            }
            else if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，验证失败！";
            }
            else
            {
                try
                {
                    // Uses the client from the last GetCommunicationUrl call, without choosing a
                    // new line first.
                    TradeInterface.Zenvovel.DataVO.ChgPwdRequestVO req = new TradeInterface.Zenvovel.DataVO.ChgPwdRequestVO();
                    req.UserID = myHost.SysLogonInfo.TraderID;
                    req.OldPassword = oldPWD;
                    req.NewPassword = newPWD;

                    TradeInterface.Zenvovel.DataVO.ResponseVO rp = tradeLibrary.ChangePwd(req);
                    // RetCode 0 means the change succeeded; this method does not update the
                    // Password held in the host's logon info.
                    if (rp.RetCode == 0)
                    {
                        res = true;
                        info = "密码修改信息：成功！";
                    }
                    else
                    {
                        info = "密码修改信息：失败！原因：" + rp.RetMessage;
                    }
                }
                catch (Exception ex)
                {
                    info = ex.Message;
                }
            }

            return res;
        }

        /// <summary>
        /// 登出插件
        /// </summary>
        /// <returns></returns>
        private bool Logoff(ref string info)
        {
            bool res = false;

            if (myHost == null)
            {
                info = "没有发现插件拥有者，注销失败！";
            }
            else if (tradeLibrary == null)
            {
                info = "没有初始化通讯对象，注销失败！";
            }
            else
            {
                try
                {
                    // Signs out the host's trader ID on the current client; within this class,
                    // only Dispose calls this method.
                    TradeInterface.Zenvovel.DataVO.ResponseVO rVO = tradeLibrary.Logoff(myHost.SysLogonInfo.TraderID);
                    if (rVO != null && rVO.RetCode == 0)
                    {
                        res = true;
                        info = "注销成功！";
                    }
                    else
                    {
                        info = "注销失败！" + rVO.RetMessage;
                    }
                }
                catch (Exception ex)
                {
                    info = ex.Message;
                }
            }

            return res;
        }
        #endregion

        #region IPlugin 成员
        #region 公共方法
        /// <summary>
        /// Reads this plugin's section from the host configuration. Without it the plugin is
        /// disabled and no line or URL is set up.
        /// </summary>
        public void Initialize()
        {
            // Created before the configuration check, so cl is set even when the plugin ends up
            // disabled.
            cl = new ChooseLine();
            // Environment.CurrentDirectory is the process working directory, which is not
            // necessarily the program folder.
            filePath = Environment.CurrentDirectory + "/IpConfig.buf";
            standbyFilePath = Environment.CurrentDirectory + "/StandbyIpConfig.buf";

            // Used in place of the plain files when the Systems section selects the non-zero
            // network type.
            netFilePath = Environment.CurrentDirectory + "/NetIpConfig.buf";
            netStandbyFilePath = Environment.CurrentDirectory + "/NetStandbyIpConfig.buf";

            XmlDocument xmlDoc = null;
            if (myHost != null && myHost.HtConfigInfo != null)
            {
                // The host's configuration table is keyed by plugin name; a missing entry casts to
                // null, and pci?. then leaves xmlDoc null, which disables the plugin.
                PluginConfigInfo pci = (PluginConfigInfo)myHost.HtConfigInfo[myName];
                xmlDoc = pci?.XmlDoc;
            }

            if (xmlDoc == null)
            {
                this.myIsEnable = false;
                return;
            }

            string enable = String.Empty;
            string text = String.Empty;
            string curTelecom = String.Empty;
            string curNetcom = String.Empty;

            // The section's root element has to be ConfigInfo; otherwise xeConfigInfo is null and
            // the next line throws.
            XmlElement xeConfigInfo = (XmlElement)xmlDoc.SelectSingleNode("ConfigInfo");
            if (xeConfigInfo.SelectSingleNode("Enable") != null)
            {
                enable = xeConfigInfo.SelectSingleNode("Enable").InnerText.Trim();
            }
            if (xeConfigInfo.SelectSingleNode("Text") != null)
            {
                text = xeConfigInfo.SelectSingleNode("Text").InnerText.Trim();
            }

            // Each optional element replaces its field default only when present; otherwise the
            // initial value set on the field stays.
            if (xeConfigInfo.SelectSingleNode("Http") != null)
            {
                this.strHttp = xeConfigInfo.SelectSingleNode("Http").InnerText.Trim();
            }

            if (xeConfigInfo.SelectSingleNode("CommunicationUrl") != null)
            {
                this.strCommunicationUrl = xeConfigInfo.SelectSingleNode("CommunicationUrl").InnerText.Trim();
            }

            if (xeConfigInfo.SelectSingleNode("PreLoginUrl") != null)
            {
                this.PreLoginUrl = xeConfigInfo.SelectSingleNode("PreLoginUrl").InnerText.Trim();
            }

            if (xeConfigInfo.SelectSingleNode("LoginedUrl") != null)
            {
                this.LoginedUrl = xeConfigInfo.SelectSingleNode("LoginedUrl").InnerText.Trim();
            }

            // These stay empty when the element is absent, and the empty string then goes to
            // Tools.StrToInt as the server index.
            if (xeConfigInfo.SelectSingleNode("CurTelecomServer") != null)
            {
                curTelecom = xeConfigInfo.SelectSingleNode("CurTelecomServer").InnerText.Trim();
            }

            if (xeConfigInfo.SelectSingleNode("CurNetcomServer") != null)
            {
                curNetcom = xeConfigInfo.SelectSingleNode("CurNetcomServer").InnerText.Trim();
            }

            if (xeConfigInfo.SelectSingleNode("DisplayTypes") != null)
            {
                // int.Parse throws on a non-numeric value here, unlike the Tools conversions used
                // elsewhere.
                myDisplayType = (DisplayTypes)int.Parse(xeConfigInfo.SelectSingleNode("DisplayTypes").InnerText.Trim());
            }

            // When there is no Enable element, an empty string is converted here.
            myIsEnable = Tools.StrToBool(enable);
            myText = text;

            // Network type comes from the host's Systems section rather than from this plugin's
            // own XML.
            Hashtable htSys = myHost.ConfigurationInfo.getSection("Systems");
            // Any CurServer value other than 0 selects the Netcom list and files, including a
            // missing or unparsable value if Tools.StrToInt maps it to something other than 0.
            int netType = Tools.StrToInt((string)htSys["CurServer"]);
            if (netType == 0)//当前默认是电信服务器
            {
                // Example: CurTelecomServer "2" with four entries under AllTelecomServer selects
                // the third entry.
                curServer = Tools.StrToInt(curTelecom);
                xnAllServer = xeConfigInfo.SelectSingleNode("AllTelecomServer");
            }
            else//当前默认是网通服务器
            {
                curServer = Tools.StrToInt(curNetcom);
                xnAllServer = xeConfigInfo.SelectSingleNode("AllNetcomServer");
            }

            // A current-server index of -1 means none is fixed, so one child of the server list is
            // picked at random; an empty list gives 0, and ChildNodes[0] then yields null in
            // GetCommunicationUrl.
            if (curServer == -1)
            {
                Random ran = new Random();
                curServer = ran.Next(xnAllServer.ChildNodes.Count);
            }
            // This first call runs before a line is chosen, so ip may still be null here; it is
            // needed because it reads the server's Port, which cl.Initialization below receives
            // through this.Port.
            GetCommunicationUrl(curServer, ip);

            if (netType == 0)
            {
                // The line chooser gets the cache files for the chosen network type and the port
                // just read from the server entry.
                cl.Initialization(filePath, standbyFilePath, this.Port);
            }
            else
            {
                cl.Initialization(netFilePath, netStandbyFilePath, this.Port);
            }

            // Once the line chooser knows its files and port, the chosen line replaces the
            // address, and the communication object is rebuilt against it.
            ip = cl.GainLine();
            GetCommunicationUrl(curServer, ip);
        }

        /// <summary>
        /// 显示form
        /// </summary>
        /// <param name="isLoad">是否登录后</param>
        /// <returns></returns>
        public Form GetForm(bool isLoad, ref string info)
        {
            // Before sign-in, no rights check runs and info is left unchanged.
            if (!isLoad)//登录前
            {
                // A form is reused until it has been disposed, so the address is fixed when the
                // form is first created.
                if (myPreLoginForm == null || myPreLoginForm.IsDisposed)
                {
                    this.myPreLoginForm = new BrowseForm(new Uri(strHttp + myIpAddress + ":" + myPort + PreLoginUrl));
                }

                return myPreLoginForm;
            }
            else
            {
                // Every after-sign-in request runs a full rights check against the server,
                // including a new line choice and a rebuilt client.
                if (CheckUser(ref info))//登录后
                {
                    if (myLoginedForm == null || myLoginedForm.IsDisposed)
                    {
                        // For a form built here, the address is the line that CheckUser has just
                        // chosen.
                        this.myLoginedForm = new BrowseForm(new Uri(strHttp + myIpAddress + ":" + myPort + LoginedUrl));
                    }

                    return myLoginedForm;
                }

                // Prefixes the reason from CheckUser with the plugin text for display.
                info = "没有权限登录" + myText + "错误原因：" + info;
                // A null form tells the caller nothing can be shown, and info then holds the
                // combined reason.
                return null;
            }
        }

        /// <summary>
        /// Messages from other plugins are accepted and ignored.
        /// </summary>
        public void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo, IPlugin Plugin)
        {
        }

        /// <summary>
        /// 释放插件资源
        /// </summary>
        public void Dispose()
        {
            #region 释放内存空间
            // Each form is closed only while still open, since Close on a disposed form throws
            // ObjectDisposedException.
            if (myPreLoginForm != null && !myPreLoginForm.IsDisposed)
            {
                myPreLoginForm.Close();
            }
            if (myLoginedForm != null && !myLoginedForm.IsDisposed)
            {
                myLoginedForm.Close();
            }
            #endregion

            #region 注销用户
            // A failed sign-out is only logged, so disposal goes on and the client is still
            // released.
            if (this.isLogin)
            {
                string strInfo = string.Empty;
                bool res = Logoff(ref strInfo);
                if (!res)
                {
                    WriteLog.WriteMsg(myText + "注销用户时发生错误，错误信息：" + strInfo);
                }
            }
            #endregion

            #region 释放通讯接口
            // The client is disposed after Logoff, because Logoff sends its request through this
            // same instance.
            if (tradeLibrary != null)
            {
                tradeLibrary.Dispose();
            }
            #endregion
        }
        #endregion
        #endregion
    }
}
