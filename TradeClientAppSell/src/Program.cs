/*
 * Starts the trading client: it turns on logging, loads the file-based resources and the Trade
 * configuration section, then builds and initializes the shared trade library in Global. It logs
 * on with the configured user and password, and opens MainForm only if the logon succeeds. Later
 * code reads everything it needs from the Global values set here, so these assignments must all
 * run before Application.Run.
 */
using System;
using System.Windows.Forms;

namespace TradeClientAppSell
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both WinForms settings must be applied before any control or form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);


            TradeClientAppSell.Library.Global.IsWriteLog = true;
            TradeClientAppSell.Library.Global.M_ResourceManager = System.Resources.ResourceManager.CreateFileBasedResourceManager("Zenvovel.ch", "", null);

            PluginInterface.Configuration cfg = new PluginInterface.Configuration();
            // The CommunicationUrl, UserID and Password entries read below all come from this
            // section.
            TradeClientAppSell.Library.Global.HTConfig = cfg.getSection("Trade"); //获取Trade标签的内容

            //获取或设置是否输出日志，如果输出日志将日志保存到当前目录/log目录下。            
            TradeClientAppSell.Library.Global.TradeLibrary = new HttpTrade.Zenvovel.MEBS.Lib.TradeLibrary();
            TradeClientAppSell.Library.Global.TradeLibrary.IsWriteLog = true;

            TradeClientAppSell.Library.Global.TradeLibrary.CommunicationUrl = (string)TradeClientAppSell.Library.Global.HTConfig["CommunicationUrl"];
            TradeClientAppSell.Library.Global.TradeLibrary.MyEncrypthelper = new EncryptInterface.EncryptInterface();

            // Initialize runs only after CommunicationUrl and MyEncrypthelper are assigned, so the
            // library is set up with both in place.
            TradeClientAppSell.Library.Global.TradeLibrary.Initialize();//初始化交易对象

            TradeInterface.Zenvovel.DataVO.LogonRequestVO dataVO = new TradeInterface.Zenvovel.DataVO.LogonRequestVO();
            dataVO.UserID = (string)TradeClientAppSell.Library.Global.HTConfig["UserID"];
            dataVO.Password = (string)TradeClientAppSell.Library.Global.HTConfig["Password"];

            // The credentials are copied into Global so that other parts of the client can read
            // them after startup.
            TradeClientAppSell.Library.Global.UserID = dataVO.UserID;
            TradeClientAppSell.Library.Global.Password = dataVO.Password;
            TradeClientAppSell.Library.Global.RegisterWord = dataVO.RegisterWord;

            TradeInterface.Zenvovel.DataVO.ResponseVO resVO = TradeClientAppSell.Library.Global.TradeLibrary.Logon(dataVO);
            // Any nonzero RetCode fails the logon. This includes the default -1 that a response
            // keeps when the server never fills it. On failure the message box appears and Main
            // returns without opening a form.
            if (resVO.RetCode != 0)
            {
                MessageBox.Show("登录失败！" + resVO.RetMessage, "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // This call is reached only after a successful logon, and its result is not used.
            TradeClientAppSell.Library.Global.TradeLibrary.CheckUser(dataVO.UserID);   
            Application.Run(new MainForm());
        }
    }
}
