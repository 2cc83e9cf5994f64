/*
 * Connects a host application to a warehouse and delivery web service as a plugin, and shows that
 * service's pages in browser forms. Initialize reads the plugin's XML section and a network-type
 * setting, picks a server node, and obtains a line address from the ChooseLine object.
 * GetCommunicationUrl turns that choice into the IP address, port, communication URL and a fresh
 * TradeLibrary. Logon and CheckUser ask for a line again and rebuild the library before each
 * request. GetForm builds page URLs from the same fields, and Dispose closes the forms and logs
 * off only after a successful Logon or CheckUser.
 */
using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using ToolsLibrary.util;
using PluginInterface;
using TradeInterface.Zenvovel.DataVO;
using HttpTrade.Zenvovel.MEBS.Lib;
using PreventAttack;

namespace WareHouse
{
	/// <summary>
	/// Holds the current server index, line address, port and TradeLibrary as shared mutable state.
	/// Initialize must run before Logon, chgPWD or GetForm, because those rely on cl, xnAllServer
	/// and tradeLibrary.
	/// </summary>
	public class WareHousePlugin : IPlugin
	{
		private int myPluginNO = 12;							//插件编号，不会重复
		private string myName = "WareHouse";					//插件名称
		private string myConfigFileName = "WareHouse.xml";		//配置文件名称
		private string myDescription = "仓库及交收插件";		//插件介绍
		private string myAuthor = "王明";						//作者
		private string myText = string.Empty;					//菜单上的值
		private bool myIsEnable = true;							//是否启用
		private bool myIsNeedLoad = true;						//在登录成功之前是否需要加载
		private DisplayTypes myDisplayType = DisplayTypes.UserControl; //显示类型
		private Form myPreLoginForm = null;										//登录之前用来显示的窗体对象
		private Form myLoginedForm = null;										//已经登录之后用来显示的窗体对象

		private string myIpAddress = string.Empty;			//登录成功后服务器IP地址
		private int myPort = 0;								//登录成功后服务器端口
		private string myCommunicationUrl = string.Empty;			//通讯Url

		private string strHttp = "http://";				//网络协议
		/// <summary>
		/// Default page paths begin with "/", so GetForm appends them directly after the port with
		/// no separator.
		/// </summary>
		private string PreLoginUrl = "/Warehouse_user/trader/public/login_1.jsp";
		private string LoginedUrl = "/Warehouse_user/trader/index.jsp";
		private IPluginHost myHost = null;									//插件拥有者

		private ChooseLine cl = null;										//主备线路选择对象
		private string ip = null;		//根据优先权决定取回的线路
		private string filePath = null ;	       //配置管理器1报文文件的路径
		private string standbyFilePath = null ;   //配置管理器2报文文件的路径
		//添加对网通服务器的支持
		private string netFilePath = null;
		private string netStandbyFilePath = null ; 
		/// <summary>
		/// Parent node whose children are the candidate servers; GetCommunicationUrl indexes its
		/// ChildNodes with curServer.
		/// </summary>
		private XmlNode xnAllServer = null;		// 获得集所有服务器的结点

		/// <summary>
		/// Path part of the service address; GetCommunicationUrl joins it after the port with a
		/// "/".
		/// </summary>
		private string strCommunicationUrl = string.Empty;			//通讯Url
		/// <summary>
		/// Index into xnAllServer.ChildNodes; -1 means no server has been chosen yet.
		/// </summary>
		private int curServer  = -1;
		// 通讯对象
		private TradeLibrary tradeLibrary = null;
		/// <summary>
		/// Set by a successful Logon or CheckUser; Dispose calls Logoff only when it is true.
		/// </summary>
		private bool isLogin = false; // 是否已登录
		
		/// <summary>
		/// 返回插件的用途描述
		/// </summary>
		public string Description
		{
			get {return myDescription;}
		}
		
		/// <summary>
		/// 返回插件作者
		/// </summary>
		public string Author
		{
			get {return myAuthor;}
		}

		/// <summary>
		/// 插件拥有者
		/// </summary>
		public IPluginHost Host
		{
			set {this.myHost = value;}
			get {return this.myHost;}
		}
		
		/// <summary>
		/// 返回插件编号
		/// </summary>
		public int PluginNO
		{
			get {return myPluginNO;}
		}
		
		/// <summary>
		/// 返回插件名称
		/// </summary>
		public string Name
		{
			get {return myName;}
		}
		
		/// <summary>
		/// 返回配置文件名称
		/// </summary>
		public string ConfigFileName
		{
			get {return myConfigFileName;}
		}
		
		/// <summary>
		/// 返回插件版本
		/// </summary>
		public string Version
		{
			// Reports the version of the assembly that contains this plugin, not the host's
			// version.
			get {return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();}
		}
		
		/// <summary>
		/// 返回插件在菜单上应该显示的文本
		/// </summary>
		public string Text
		{
			get {return myText;}
		}
		
		/// <summary>
		/// 返回插件是否启用
		/// </summary>
		public bool IsEnable
		{
			get {return myIsEnable;}
		}
		
		/// <summary>
		/// 返回插件在登录成功之前是否需要加载
		/// </summary>
		public bool IsNeedLoad
		{
			get {return myIsNeedLoad;}
		}
		
		/// <summary>
		/// 返回插件的显示类型
		/// </summary>
		public DisplayTypes DisplayType
		{
			get {return myDisplayType;}
		}

		/// <summary>
		/// 登录成功后服务器IP地址
		/// </summary>
		public string IpAddress
		{
			get {return myIpAddress;}
		}

		/// <summary>
		/// 登录成功后服务器端口
		/// </summary>
		public int Port
		{
			get {return myPort;}
		}

		/// <summary>
		/// 通讯Url
		/// </summary>
		public string CommunicationUrl
		{
			get {return myCommunicationUrl;}
		}
		
		/// <summary>
		/// 加载插件之前调用的初始化方法
		/// </summary>
        public void Initialize()
        {
			// File paths are built from the process's current directory at the time this runs, not
			// from the assembly location.
			cl=new ChooseLine();
			filePath	=System.Environment.CurrentDirectory+"/IpConfig.buf";
			standbyFilePath=System.Environment.CurrentDirectory+"/StandbyIpConfig.buf";
			netFilePath = System.Environment.CurrentDirectory + "/NetIpConfig.buf";
			netStandbyFilePath = System.Environment.CurrentDirectory + "/NetStandbyIpConfig.buf";



			XmlDocument pluginDoc = null;
			// The plugin configuration is looked up by myName; with no host, no config table or no
			// entry, pluginDoc stays null and the plugin is disabled.
			if (this.myHost != null && this.myHost.HtConfigInfo != null)
			{
				PluginConfigInfo pluginInfo = (PluginConfigInfo)this.myHost.HtConfigInfo[myName];
				pluginDoc = pluginInfo?.XmlDoc;
			}

			if (pluginDoc == null)
			{
				//在配置文件管理器中没有查到插件配置文件
				this.myIsEnable = false;
			}
			else
			{
				//此为加载本插件要传入的配置文件内容
				string enable = string.Empty;
				string text = string.Empty;

				string TelecomServer = string.Empty;
				string NetcomServer = string.Empty;
			
				// Every setting below is optional. A missing element leaves the default field
				// value or an empty string.
				XmlElement configInfoNode = (XmlElement)pluginDoc.SelectSingleNode("ConfigInfo");

				if (configInfoNode.SelectSingleNode("Enable") != null)
					enable = configInfoNode.SelectSingleNode("Enable").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("Text") != null)
					text = configInfoNode.SelectSingleNode("Text").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("Http") != null)
					this.strHttp = configInfoNode.SelectSingleNode("Http").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("CommunicationUrl") != null)
					this.strCommunicationUrl = configInfoNode.SelectSingleNode("CommunicationUrl").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("PreLoginUrl") != null)
					this.PreLoginUrl = configInfoNode.SelectSingleNode("PreLoginUrl").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("LoginedUrl") != null)
					this.LoginedUrl = configInfoNode.SelectSingleNode("LoginedUrl").InnerText.Trim();
				//获得当前所选择的电信服务器
				if (configInfoNode.SelectSingleNode("CurTelecomServer") != null)
					TelecomServer = configInfoNode.SelectSingleNode("CurTelecomServer").InnerText.Trim();
				//获得当前所选择的网通服务器
				if (configInfoNode.SelectSingleNode("CurNetcomServer") != null)
					NetcomServer = configInfoNode.SelectSingleNode("CurNetcomServer").InnerText.Trim();

				if (configInfoNode.SelectSingleNode("DisplayTypes") != null)
				{
					// The element text is parsed as an integer and cast straight to DisplayTypes,
					// so it must hold the enum's numeric value.
					this.myDisplayType =
						(DisplayTypes)Int32.Parse(configInfoNode.SelectSingleNode(
						"DisplayTypes").InnerText.Trim());
				}
				 
				myIsEnable = Tools.StrToBool(enable);
				myText = text;
				//获得本地存儲的网络类型，如果没有存储默认为电信网络
				Hashtable ht = myHost.ConfigurationInfo.getSection("Systems");
				// The host's "Systems" section decides the network. CurServer 0 selects the
				// Telecom server list, and any other value selects the Netcom list.
				int netType = Tools.StrToInt((string) ht["CurServer"]);
				//如果netType为0时代表电信服务器，否则代表网通服务器
				if (netType == 0)
				{
					curServer = Tools.StrToInt(TelecomServer);
					xnAllServer = configInfoNode.SelectSingleNode("AllTelecomServer");					
				}else
				{
					curServer = Tools.StrToInt(NetcomServer);
					xnAllServer = configInfoNode.SelectSingleNode("AllNetcomServer");
				}
				// With no stored choice, a random server is picked. For three child nodes,
				// rd.Next(3) returns 0, 1 or 2, which are all valid indexes.
				if (curServer == -1 )
				{
					Random rd = new Random();
					curServer=rd.Next(xnAllServer.ChildNodes.Count);//取得随机数
				}
				
				// This first call runs while ip may still be null, mainly to fill myPort from the
				// chosen server node. The Port passed to cl.Initialization below depends on it.
				GetCommunicationUrl(curServer, ip);


				//根据网络类型选择ip
				if (netType == 0)
				{
					cl.Initialization(filePath,standbyFilePath,Port);
				}
				else
				{
					cl.Initialization(netFilePath,netStandbyFilePath,Port);
				}

				// The URL and TradeLibrary are rebuilt with the line address returned by
				// ChooseLine, replacing the ones built by the first call.
				ip = cl.GainLine();
				GetCommunicationUrl(curServer, ip);
			}
        }

		/// <summary>
		/// 获取通讯Url
		/// </summary>
		/// <param name="curServer"></param>
		/// <param name="ip"></param>
		private void GetCommunicationUrl(int curServer, string ip)
		{
			// Every call replaces the address, URL and TradeLibrary reference, so the newest line
			// applies to all later requests.
			this.myIpAddress = ip ;										// 由Http插件做代理转发数据时，本插件要连接的ip地址

			XmlElement selectServerNode = (XmlElement)xnAllServer.ChildNodes[curServer];
			// A server node without a Port element keeps whatever myPort held before, which is 0
			// on the very first call.
			if (selectServerNode.SelectSingleNode("Port")!=null)
				myPort = Tools.StrToInt (selectServerNode.SelectSingleNode("Port").InnerText.Trim());
			
			this.myCommunicationUrl = 
				this.strHttp + this.myIpAddress + ":" + this.myPort + "/" + this.strCommunicationUrl;
			this.tradeLibrary = new TradeLibrary();
			this.tradeLibrary.CommunicationUrl = this.myCommunicationUrl;
			this.tradeLibrary.MyEncrypthelper = this.myHost.MyEncryptHelper;
			this.tradeLibrary.Initialize();
		}
		
		/// <summary>
		/// 用户登录
		/// </summary>
		/// <param name="info">用户登录不成功的提示信息</param>
		/// <returns>成功返回True，失败返回False</returns>
		public bool Logon(ref string info)
		{
			bool blnResult = false;

			if (this.myHost == null)
			{
				info = "没有发现插件拥有者，登录失败！";
			}
			else if (this.tradeLibrary == null)
			{
				info = "没有初始化通讯对象，登录失败！";
			}
			else
			{
				try
				{

					// A line is requested again on every logon, so a change made by ChooseLine
					// since Initialize takes effect here.
					ip = cl.GainLine () ;															 //获取报文中ip
					GetCommunicationUrl(curServer, ip);
					WriteLog.WriteMsg("WareHouse插件的Logon:                     " + ip);

					LogonRequestVO logonRequest = new LogonRequestVO();
					logonRequest.UserID = this.myHost.SysLogonInfo.TraderID;
					logonRequest.Password = this.myHost.SysLogonInfo.Password;
					logonRequest.RegisterWord = this.myHost.SysLogonInfo.RegisterWord;
					// Credentials come from the host's shared logon info, not from parameters. A
					// RetCode of 0 means success.
					LogonResponseVO logonResponse = this.tradeLibrary.Logon(logonRequest);

					if (logonResponse != null)
					{
						if (logonResponse.RetCode == 0)
						{
							blnResult = true;
							this.isLogin = true;
							// On success the server's last-login time, IP and password-change flag
							// are copied back to the host for other parts of the program.
							this.myHost.SysLogonInfo.LastTime = logonResponse.LastTime;
							this.myHost.SysLogonInfo.LastIP = logonResponse.LastIP;
							this.myHost.SysLogonInfo.ChgPWD = logonResponse.ChgPWD;
							info = "登录成功！";
						}
						else
						{
							info = String.Format("登录失败！{0}", logonResponse.RetMessage);
						}
					}
					else
					{
						info = "没有返回包，登录失败！";
					}
				}
				catch(Exception ex)
				{
					// Any exception becomes the failure message, so callers see only false plus
					// text and never a thrown error.
					info = ex.Message;
				}
			}

			return blnResult;
		}

		/// <summary>
		/// 用户修改密码
		/// </summary>
		/// <param name="oldPWD">旧密码</param>
		/// <param name="newPWD">新密码</param>
		/// <param name="info">用户修改密码不成功的提示信息</param>
		/// <returns>成功返回True，失败返回False</returns>
		public bool chgPWD(string newPWD, string oldPWD, ref string info)
		{
			bool blnResult = false;

			if (this.myHost==null)
			{
				info = "没有发现插件拥有者，验证失败！";
			}
			else if (this.tradeLibrary == null)
			{
				info = "没有初始化通讯对象，验证失败！";
			}
			else
			{
				try
				{
					ChgPwdRequestVO chgPwdRequest = new ChgPwdRequestVO();
					chgPwdRequest.UserID = this.myHost.SysLogonInfo.TraderID;
					chgPwdRequest.OldPassword = oldPWD;
					chgPwdRequest.NewPassword = newPWD;
					// Unlike Logon, this does not ask ChooseLine for a new line. It reuses the
					// TradeLibrary built by the last Initialize, Logon or CheckUser.
					ResponseVO ChgPwdResponse = this.tradeLibrary.ChangePwd(chgPwdRequest);
					
					if(ChgPwdResponse.RetCode == 0)
					{
						blnResult = true;
						info = "密码修改信息：成功！";
					}
					else
					{
						info = "密码修改信息：失败！原因：" + ChgPwdResponse.RetMessage;
					}
				}
				catch(Exception ex)
				{
					info = ex.Message;
				}
			}

			return blnResult;
		}

		/// <summary>
		/// 验证用户有无插件权限
		/// </summary>
		/// <param name="info">用户验证不成功的提示信息</param>
		/// <returns>成功返回True，失败返回False</returns>
		private bool CheckUser(ref string info)
		{
			// The line is refreshed and the library rebuilt before the host and library checks
			// below, so this part runs even when those checks later fail.
			ip = cl.GainLine () ;															 //获取报文中ip
			GetCommunicationUrl(curServer, ip);
			WriteLog.WriteMsg("WareHouse插件的CheckUser:                     " + ip);

			bool blnResult = false;

			if (this.myHost == null)
			{
				info = "没有发现插件拥有者，验证失败！";
			}
			else if (this.tradeLibrary == null)
			{
				info = "没有初始化通讯对象，验证失败！";
			}
			else
			{
				try
				{
					ResponseVO loginChecker = this.tradeLibrary.CheckUser(this.myHost.SysLogonInfo.TraderID);

					// Success also sets isLogin, so a plugin opened after the host's login is
					// logged off on Dispose even if Logon never ran here.
					if (loginChecker != null && loginChecker.RetCode == 0)
					{
						blnResult = true;
						this.isLogin = true;
						info = "通过身份验证！";
					}
					else
					{
						info = "没配权限或登录已超时！" + loginChecker.RetMessage;
					}
				}
				catch(Exception ex)
				{
					info = ex.Message;
				}
			}

			return blnResult;
		}
		
		/// <summary>
		/// 用户注销
		/// </summary>
		/// <param name="info">用户注销不成功的提示信息</param>
		/// <returns>成功返回True，失败返回False</returns>
		private bool Logoff(ref string info)
		{
			bool blnResult = false;

			if (this.myHost == null)
			{
				info = "没有发现插件拥有者，注销失败！";
			}
			else if (this.tradeLibrary == null)
			{
				info = "没有初始化通讯对象，注销失败！";
			}
			else
			{
				try
				{
					// Called only from Dispose, and only when isLogin is true. It uses the
					// TradeLibrary in place at that moment.
					ResponseVO logoffChecker = this.tradeLibrary.Logoff(this.myHost.SysLogonInfo.TraderID);

					if (logoffChecker != null && logoffChecker.RetCode == 0)
					{
						blnResult = true;
						info = "注销成功！";
					}
					else
					{
						info = "注销失败！" + logoffChecker.RetMessage;
					}
				}
				catch(Exception ex)
				{
					info = ex.Message;
				}
			}

			return blnResult;
		}
		
		/// <summary>
		/// 该方法用于返回插件运行时显示的窗体对象
		/// </summary>
		/// <param name="isLoad">插件是否被加载成功，false表示未成功，true表示成功</param>
		/// <param name="info">登录成功之后调用此方法返回窗体对象失败原因</param>
		/// <returns>窗体对象</returns>
		public Form GetForm(bool isLoad, ref string info)
		{
			// Before login, the public page is shown with no permission check. Its form is cached
			// and recreated only after it has been disposed.
			if(isLoad == false) //还没登录上就打开插件
			{
				if (this.myPreLoginForm == null || this.myPreLoginForm.IsDisposed == true)
				{
					this.myPreLoginForm = new BrowseForm(new Uri(this.strHttp + this.myIpAddress + ":" 
						+ this.myPort + this.PreLoginUrl));
				}

				return this.myPreLoginForm;
			}
			else //已经登录成功后打开插件
			{
				// After login, each call runs CheckUser again, which also picks a new line and
				// rebuilds the TradeLibrary before the form is returned.
				bool blnResult = CheckUser(ref info);
				
				if(blnResult == true)
				{
					if (this.myLoginedForm == null || this.myLoginedForm.IsDisposed == true)
					{
						this.myLoginedForm = new BrowseForm(new Uri(this.strHttp + this.myIpAddress + ":" 
							+ this.myPort + this.LoginedUrl));
					}

					return this.myLoginedForm;
				}
				else
				{
					// On failure no form is returned, and the CheckUser message is wrapped with
					// the menu text for the host to display.
					info = "没有权限登录" + myText + "错误原因：" + info;
					return null;
				}
			}			
		}
		
		/// <summary>
		/// 其他插件如果要向本插件发送消息，则调用此方法
		/// </summary>
		/// <param name="pluginCommunicateInfo">别的插件传来的数据包</param>
		/// <param name="Plugin">传消息的插件的对象</param>
		public void AcceptInfo(PluginCommunicateInfo pluginCommunicateInfo,
			IPlugin Plugin)
		{
		}
		
		/// <summary>
		/// 插件即将"死亡"，对象被释放之前调用的方法，用以释放插件的占用资源
		/// </summary>
		public void Dispose()
		{
			//关闭显示窗体
			if (this.myPreLoginForm != null && this.myPreLoginForm.IsDisposed == false)
			{
				// Forms are closed before logging off, so no open page is left using a session
				// that is ending.
				this.myPreLoginForm.Close();
			}
			if (this.myLoginedForm != null && this.myLoginedForm.IsDisposed == false)
			{
				this.myLoginedForm.Close();
			}
			if (this.isLogin)
			{
				string info = string.Empty;
				// A failed logoff is only written to the log. Disposal goes on and still releases
				// the TradeLibrary.
				bool blnResult = this.Logoff(ref info);
				if (!blnResult)
					WriteLog.WriteMsg(this.myText + "注销用户时发生错误，错误信息：" + info);
			}

			if (this.tradeLibrary != null)
			{
				// Only the current TradeLibrary is disposed here; earlier instances replaced by
				// GetCommunicationUrl are not reached.
				this.tradeLibrary.Dispose();
			}
		}
	}
}
