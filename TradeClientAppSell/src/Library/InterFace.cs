/*
 * Static contract between the main form and a hosting plug-in: a TopLevel switch, the assembly
 * version read once by reflection, and an event type that carries an event name and a commodity
 * code.
 */
using System;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 主窗体与插件之间的约定
    /// </summary>
    public class InterFace
    {
        /// <summary>主窗体是否独立运行；插件中显示时为 false</summary>
        public static bool TopLevel = true;
        /// <summary>客户端程序集的版本</summary>
        public static readonly string AssemblyVersion = typeof(InterFace).Assembly.GetName().Version.ToString();

        /// <summary>
        /// Handler signature for events that pass CommodityInfoEventArgs; both of its properties
        /// are fixed in its constructor.
        /// </summary>
        public delegate void CommodityInfoEventHander(object sender, CommodityInfoEventArgs e);

        /// <summary>
        /// 藏品事件参数（K线、分时图）：事件名和藏品代码
        /// </summary>
        public class CommodityInfoEventArgs : EventArgs
        {
            public CommodityInfoEventArgs(string eventInfo, string commodityCode)
            {
                EventInfo = eventInfo;
                CommodityCode = commodityCode;
            }
            public string EventInfo { get; private set; }
            public string CommodityCode { get; private set; }
        }
    }
}
