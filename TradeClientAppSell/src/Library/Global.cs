/*
 * Process-wide static state: the Trade config table, login identity, the market and open-form
 * tables, the server clock, screen size, colours, and label arrays indexed by protocol codes.
 * StrToShort turns a label back into its code; PercentToDouble strips the percent sign before
 * parsing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using HttpTrade.Zenvovel.MEBS.Lib;
using ToolsLibrary.util;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 全局变量：配置、资源、当前用户、交易对象及界面共用的文字和颜色
    /// </summary>
    public class Global
    {
        /// <summary>界面文字和图片资源</summary>
        public static ResourceManager M_ResourceManager;
        /// <summary>配置文件 Trade 节的内容</summary>
        public static Hashtable HTConfig;
        /// <summary>是否输出日志</summary>
        public static bool IsWriteLog;
        /// <summary>交易对象</summary>
        public static TradeLibrary TradeLibrary;

        /// <summary>
        /// Login identity readable by any code in the process; this class never assigns or clears
        /// these fields.
        /// </summary>
        public static string UserID;
        public static string Password;
        public static string RegisterWord;
        /// <summary>交易商代码</summary>
        public static string FirmID;
        /// <summary>交易商下的客户个数，小于2时为单方向模式</summary>
        public static int CustomerCount;

        /// <summary>市场代码 -> 市场信息</summary>
        public static Hashtable MarketHT = new Hashtable();
        /// <summary>已打开的窗体，键为窗体名</summary>
        public static Hashtable HtForm = new Hashtable();

        /// <summary>服务器时间，时钟每秒加一秒</summary>
        public static DateTime ServerTime = DateTime.Now;
        /// <summary>是否有未读的广播消息</summary>
        public static bool broadcastFlag;

        /// <summary>屏幕工作区大小（插件中由插件设置）</summary>
        public static int screenWidth = Screen.PrimaryScreen.WorkingArea.Width;
        /// <summary>
        /// Static initializers read the primary screen's working area once at type load; later
        /// display changes aren't picked up unless the fields are reassigned.
        /// </summary>
        public static int screenHight = Screen.PrimaryScreen.WorkingArea.Height;

        /// <summary>
        /// Mutable statics, so assigning new colours changes them for every later reader.
        /// </summary>
        public static Color ErrorColor = Color.Red;
        public static Color RightColor = Color.Blue;
        public static Color LightColor = Color.Green;

        /// <summary>买卖方向，下标为 BuySell（1买入 2卖出）</summary>
        public static string[] BuySellStrArr = { "", "买入", "卖出" };
        /// <summary>订立/转让，下标为 SettleBasis（1订立 2转让）</summary>
        public static string[] SettleBasisStrArr = { "", "订立", "转让" };
        /// <summary>转让方式，下标为 CloseMode - 1</summary>
        public static string[] CloseModeStrArr = { "普通转让", "按时间转让", "指定价转让" };
        /// <summary>转让今日持仓 / 转让历史持仓</summary>
        public static string[] TimeFlagStrArr = { "今日持仓", "历史持仓" };
        /// <summary>交易商状态，下标为 Status</summary>
        public static string[] FirmStatusStrArr = { "正常", "禁止交易", "已注销" };

        /// <summary>
        /// 文字在数组中的下标，找不到时为0
        /// </summary>
        public static short StrToShort(string[] strArr, string str)
        {
            // IndexOf gives -1 when absent, which Math.Max lifts to 0. Example: "卖出" in
            // BuySellStrArr gives 2 and an unknown string gives 0, the empty slot in the 1-based
            // arrays but the first real entry in CloseModeStrArr and FirmStatusStrArr; a duplicate
            // label yields its first index.
            return (short)Math.Max(0, Array.IndexOf(strArr, str));
        }

        /// <summary>
        /// 百分比文字转为数值，如 "-12.50%" 为 -12.5
        /// </summary>
        public static double PercentToDouble(string str)
        {
            // Only the percent signs are removed, so "-12.50%" becomes "-12.50"; parsing and its
            // failure handling are left to Tools.StrToDouble, and a null str throws on Replace.
            return Tools.StrToDouble(str.Replace("%", ""));
        }
    }
}
