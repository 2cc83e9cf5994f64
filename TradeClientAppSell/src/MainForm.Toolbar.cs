/*
 * Handles the toolbar and the timers. Each server-time tick also collects broadcast messages and
 * new-trade notices and can start a refresh of the tabs. Locking hides the trading data until the
 * password is entered; an idle counter, reset by the input hook, locks the window automatically.
 * Chart buttons and the lock raise events for a plugin host. The three order dialogs start from
 * the panel's current order and submit through Order only when confirmed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ToolsLibrary.util;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;
using static TradeClientAppSell.Library.InterFace;

namespace TradeClientAppSell
{
    /// <summary>
    /// 工具栏、K线/分时图按钮、服务器时间和消息、锁定
    /// </summary>
    public partial class MainForm
    {
        /// <summary>K线图：插件据此打开该藏品的K线图</summary>
        public event CommodityInfoEventHander KLineEvent;
        /// <summary>分时图：插件据此打开该藏品的分时图</summary>
        public event CommodityInfoEventHander MinLineEvent;
        /// <summary>在插件中显示时，锁定由插件宿主来做</summary>
        public event EventHandler LockFormEvent;

        //收到的广播消息
        private List<Broadcast> broadcastList = new List<Broadcast>();

        #region 服务器时间、广播消息、新成交

        private void timerSysTime_Tick(object sender, EventArgs e)
        {
            // The query runs on the UI thread once per tick.
            SysTimeQueryResponseVO sysTime = Global.TradeLibrary.GetSysTime(new SysTimeQueryRequestVO { UserID = Global.UserID });
            DateTime serverTime;
            // Date and time are joined with a space and parsed together. A failed parse counts as
            // a lost connection and raises ChangeServerEvent, but only if the host subscribed.
            if (DateTime.TryParse(sysTime.CurrentDate + " " + sysTime.CurrentTime, out serverTime))
                Global.ServerTime = serverTime;
            //没有应答：与服务器的连接中断，插件据此重新选择线路
            else if (ChangeServerEvent != null)
                ChangeServerEvent(this, EventArgs.Empty);
            if (sysTime.BroadcastList != null)
            {
                // Broadcasts pile up for the whole session; broadcastFlag marks that unread ones
                // exist.
                broadcastList.AddRange(sysTime.BroadcastList);
                Global.broadcastFlag = true;
            }
            if (sysTime.TradeMessageList != null)
            {
                //新成交：提示音、提示窗，各查询页重新查询
                string content = string.Empty;
                foreach (TradeMessage tradeMessage in sysTime.TradeMessageList)
                    content += "委托单号：" + tradeMessage.OrderNO + "  藏品：" + tradeMessage.CommodityID + "  成交数量：" + tradeMessage.TradeQuatity + "\r\n";
                SoundHelper.Play();
                new Notifier("成交提示", content).Show();
                refreshFlag = true;
            }
        }

        private void toolStripButtonMsg_Click(object sender, EventArgs e)
        {
            string content = string.Empty;
            foreach (Broadcast bc in broadcastList)
                content += bc.content + "\r\n";
            // Reading clears the unread flag and resets the icon; the list is kept, so every
            // message is shown again next time.
            Global.broadcastFlag = false;
            toolStripButtonMsg.Image = (Image)Global.M_ResourceManager.GetObject("TradeImg_UBCGlobal");
            MessageForm msgForm = new MessageForm("广播消息", content.Length > 0 ? content : "没有广播消息", 1);
            msgForm.Owner = this;
            msgForm.ShowDialog();
            msgForm.Dispose();
        }

        #endregion

        #region 锁定

        private void toolStripButtonLock_Click(object sender, EventArgs e)
        {
            // Inside a plugin host the form does not lock itself; the host is notified instead.
            if (!InterFace.TopLevel)
            {
                if (LockFormEvent != null)
                    LockFormEvent(this, EventArgs.Empty);
                return;
            }
            //锁定时只有密码框和解锁按钮可用，不显示交易数据，快捷键不起作用
            m_splitContainer.Visible = false;
            statusInfo.Visible = false;
            toolStrip.Enabled = false;
            // With KeyPreview off, the form's shortcut keys stop working while the window is
            // locked.
            KeyPreview = false;
            textBoxPwd.Text = "";
            panelLock.Visible = true;
            panelLock.BringToFront();
            textBoxPwd.Focus();
        }

        private void buttonUnLock_Click(object sender, EventArgs e)
        {
            // On a wrong password the panel stays, and the box is cleared and focused for another
            // try.
            if (textBoxPwd.Text != Global.Password)
            {
                labelPwdInfo.Text = "密码错误，请重新输入！";
                textBoxPwd.Text = "";
                textBoxPwd.Focus();
                return;
            }
            labelPwdInfo.Text = "界面已锁定，请输入密码解锁";
            panelLock.Visible = false;
            m_splitContainer.Visible = true;
            statusInfo.Visible = true;
            toolStrip.Enabled = true;
            KeyPreview = true;
            // Restarts idle counting from zero after unlocking.
            timerLockCount = 0;
        }

        /// <summary>
        /// 键盘、鼠标无操作超过 MaxIdleLock 秒（0 为不锁定）时锁定
        /// </summary>
        private void timerLock_Tick(object sender, EventArgs e)
        {
            // Read on every tick, so a config change applies at once; a missing or non-numeric
            // value gives 0, which turns auto-lock off.
            int maxIdleLock = Tools.StrToInt((string)Global.HTConfig["MaxIdleLock"], 0);
            // Counting stops while the lock panel is shown. With MaxIdleLock 300, the lock comes
            // on the tick that raises the count to 301 with no input in between.
            if (maxIdleLock > 0 && !panelLock.Visible && ++timerLockCount > maxIdleLock)
            {
                timerLockCount = 0;
                toolStripButtonLock_Click(sender, e);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Removes the input filter so it stops resetting the counter after the form closes.
            Application.RemoveMessageFilter(hook);
        }

        #endregion

        #region 帮助、关于、退出

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, helpProvider.HelpNamespace);
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            MessageForm msgForm = new MessageForm("关于", (string)Global.HTConfig["Title"] + "\r\n版本：" + InterFace.AssemblyVersion, 1);
            msgForm.Owner = this;
            msgForm.ShowDialog();
            msgForm.Dispose();
        }

        private void toolStripButtonExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region K线图、分时图

        private void butKLine_Click(object sender, EventArgs e)
        {
            // Raised only if a host has subscribed; it carries the code part of the selected
            // commodity.
            if (KLineEvent != null)
                KLineEvent(this, new CommodityInfoEventArgs("KLine", GetCommodityID(comboCommodity.Text)));
        }

        private void butMinLine_Click(object sender, EventArgs e)
        {
            if (MinLineEvent != null)
                MinLineEvent(this, new CommodityInfoEventArgs("MinLine", GetCommodityID(comboCommodity.Text)));
        }

        #endregion

        #region 委托下单、交易单、条件委托窗体

        /// <summary>
        /// 下单区当前的委托（藏品、交易代码、买卖、订立转让、价格、数量），窗体确定后按下单区的流程提交
        /// </summary>
        private OrderRequestVO PanelOrder()
        {
            // Builds the order from the panel. CustomerID is the prefix box plus the code suffix;
            // BuySell is 2 for sell and 1 otherwise; SettleBasis is 2 when radioL is checked and 1
            // otherwise.
            return new OrderRequestVO
            {
                UserID = Global.UserID,
                CustomerID = tbTranc.Text + comboTranc.Text,
                MarketID = marketID,
                CommodityID = GetCommodityID(comboCommodity.Text),
                BuySell = (short)(radioS.Checked ? 2 : 1),
                SettleBasis = (short)(radioL.Checked ? 2 : 1),
                Price = Convert.ToDouble(numericPrice.Value),
                Quantity = Convert.ToInt64(numericQty.Value)
            };
        }

        private void toolStripButtonOrder_Click(object sender, EventArgs e)
        {
            // Each dialog starts from the panel's order. Only OK submits, using the dialog's own
            // OrderRequest, and the dialog is disposed either way.
            formOrder = new FormOrder(PanelOrder());
            if (formOrder.ShowDialog(this) == DialogResult.OK)
                Order(formOrder.OrderRequest);
            formOrder.Dispose();
        }

        private void toolStripButtonBill_Click(object sender, EventArgs e)
        {
            billOrder = new BillOrder(PanelOrder());
            if (billOrder.ShowDialog(this) == DialogResult.OK)
                Order(billOrder.OrderRequest);
            billOrder.Dispose();
        }

        private void butConditionOrder_Click(object sender, EventArgs e)
        {
            conditionOrder = new ConditionOrder(PanelOrder());
            if (conditionOrder.ShowDialog(this) == DialogResult.OK)
                Order(conditionOrder.OrderRequest);
            conditionOrder.Dispose();
        }

        #endregion
    }
}
