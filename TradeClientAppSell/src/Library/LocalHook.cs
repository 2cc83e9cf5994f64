/*
 * Registers itself as an application-wide message filter when constructed and calls the supplied
 * handler for every keyboard and mouse message, which keeps the idle timer restarting.
 */
using System;
using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 本程序的键盘鼠标钩子（消息过滤），用于锁屏的空闲计时：有键盘或鼠标操作时调用给定的处理
    /// </summary>
    public class LocalHook : IMessageFilter
    {
        private EventHandler keyMouse;

        public LocalHook(EventHandler keyMouse)
        {
            this.keyMouse = keyMouse;
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            //WM_KEYFIRST..WM_KEYLAST，WM_MOUSEFIRST..WM_MOUSELAST
            if ((m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E))
                keyMouse(this, EventArgs.Empty);
            // Returning false lets each message still reach its control; the filter only watches.
            return false;
        }
    }
}
