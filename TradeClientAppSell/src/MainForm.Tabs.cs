/*
 * Handles the query tabs: query buttons and the refresh timer, row filters for the cancel and
 * order tabs, withdrawing orders, trade details and arrow-key navigation. A withdraw goes from the
 * selection to a confirmation to a thread-pool loop of server calls. WithDrawMessage then shows
 * the result on the UI thread and sets refreshFlag. On its next tick, tradeTime_Refresh flags the
 * tabs and queries the visible one again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TradeClientAppBuy;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region 查询按钮、刷新

        /// <summary>
        /// 各页的查询按钮：当前页重新查询（同右键菜单的刷新，不等空闲时间）
        /// </summary>
        private void buttonSel_Query(object sender, EventArgs e)
        {
            // Passes the button as sender with null arguments, so it behaves exactly like the
            // context-menu refresh.
            ToolStripMenuItem_Click(sender, null);
        }

        /// <summary>
        /// 下单、撤单成功后（refreshFlag），各查询页重新查询：当前页马上查询，其它页切换到时查询
        /// </summary>
        private void tradeTime_Refresh(object sender, EventArgs e)
        {
            // refreshFlag is set by WithDrawMessage and by timerSysTime_Tick. It is cleared first,
            // so each event leads to one refresh.
            if (refreshFlag)
            {
                refreshFlag = false;
                // PreDelegateFlag and InvestorFlag are not reset here.
                DelegateFlag = QueryOrderInfoFlag = QueryTradeInfoFlag = QueryHoldingInfoFlag = QueryFundsInfoFlag = true;
                // Running the tab-change handler again for the current tab makes that tab query
                // now; the others wait until they are selected.
                tabMain_SelectedIndexChanged(tabMain, EventArgs.Empty);
            }
        }

        #endregion

        #region 撤单、未成交委托的查询条件

        /// <summary>
        /// 撤单页、未成交委托页的查询条件：藏品、交易代码（两页共用），买卖方向，只看可撤的委托
        /// </summary>
        private string OrderRowFilter(ComboBox comboBuySell, bool cancelOnly)
        {
            // The " 1=1 " base lets every condition be appended with " and …" whether or not an
            // earlier one exists.
            string rowfilter = " 1=1 ";
            if (comboCommodityF2.SelectedIndex > 0)
            {
                // Single quotes are doubled for DataView filter syntax: A'B becomes 'A''B'.
                rowfilter = rowfilter + " and CommodityID = '" + comboCommodityF2.Text.Replace("'", "''") + "'";
            }
            if (comboTrancF2.SelectedIndex > 0)
            {
                rowfilter = rowfilter + " and TransactionsCode = '" + comboTrancF2.Text.Replace("'", "''") + "'";
            }
            if (comboBuySell != null && comboBuySell.SelectedIndex > 0)
            {
                // Combo index n matches BuySellStrArr[n] because the combo holds entries 1 and 2
                // after "全部".
                rowfilter = rowfilter + " and B_S = '" + Global.BuySellStrArr[comboBuySell.SelectedIndex] + "'";
            }
            if (cancelOnly)
            {
                // Same states that CanWithDraw accepts.
                rowfilter = rowfilter + " and (State = '未成交' or State = '部分成交')";
            }
            return rowfilter;
        }

        /// <summary>
        /// 查询条件改变：撤单页、未成交委托页按新条件重新查询（当前页马上查询）
        /// </summary>
        private void OrderFilter_Changed(object sender, EventArgs e)
        {
            // Acts only after loading and only on the first two tabs, which use these filters.
            if (!LoadFlag && tabMain.SelectedIndex < 2)
            {
                DelegateFlag = QueryOrderInfoFlag = true;
                ToolStripMenuItem_Click(sender, null);
            }
        }

        /// <summary>
        /// 藏品、交易代码两个查询条件显示在当前页（撤单页或未成交委托页）
        /// </summary>
        private void OrderFilter_Share(object sender, EventArgs e)
        {
            // Tab 1 moves the shared controls onto TabPageF3, and any other tab onto groupBoxF2.
            Control parent = tabMain.SelectedIndex == 1 ? (Control)TabPageF3 : groupBoxF2;
            foreach (Control control in new Control[] { labelCommodityF2, comboCommodityF2, labelTrancF2, comboTrancF2 })
            {
                // Moves a control only when its parent differs, so the ±12 shift of Top between
                // the two containers is applied once per move.
                if (tabMain.SelectedIndex < 2 && control.Parent != parent)
                {
                    parent.Controls.Add(control);
                    control.Top += parent == groupBoxF2 ? 12 : -12;
                }
            }
        }

        #endregion

        #region 撤单

        /// <summary>
        /// 未成交、部分成交的委托可撤
        /// </summary>
        private static bool CanWithDraw(DataGridViewRow row)
        {
            string state = row.Cells["State"].Value.ToString();
            return state == "未成交" || state == "部分成交";
        }

        /// <summary>
        /// 要撤的委托：选中且可撤的委托单号
        /// </summary>
        private List<long> WithDrawSelection()
        {
            List<long> orderNos = new List<long>();
            foreach (DataGridViewRow row in dgAllOrder.Rows)
            {
                // true.Equals treats null or DBNull check cells as unselected. Rows that are
                // checked but cannot be withdrawn are skipped.
                if (true.Equals(row.Cells["SelectFlagF2"].Value) && CanWithDraw(row))
                {
                    orderNos.Add((long)row.Cells["OrderNo"].Value);
                }
            }
            return orderNos;
        }

        /// <summary>
        /// 全选：选中所有可撤的委托
        /// </summary>
        private void buttonAllF2_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgAllOrder.Rows)
            {
                // Also clears the check of every row that cannot be withdrawn.
                row.Cells["SelectFlagF2"].Value = CanWithDraw(row);
            }
        }

        private void buttonCancelF2_Click(object sender, EventArgs e)
        {
            List<long> orderNos = WithDrawSelection();
            MessageForm mesform;
            if (orderNos.Count == 0)
            {
                mesform = new MessageForm("撤单", "请至少选择一条可撤的委托！", 1);
                mesform.Owner = ParentForm;
                mesform.ShowDialog();
                mesform.Dispose();
                return;
            }
            mesform = new MessageForm("撤单提示", "确定要撤销选定的" + orderNos.Count + "笔委托吗？", 0);
            mesform.Owner = ParentForm;
            mesform.ShowDialog();
            mesform.Dispose();
            // Only a confirmed withdraw is sent. The button stays disabled until WithDrawMessage
            // runs, so a second batch cannot be queued meanwhile.
            if (mesform.isOK)
            {
                EnableControls(false, "数据提交中");
                buttonCancelF2.Enabled = false;
                ThreadPool.QueueUserWorkItem(WithDrawOrder, orderNos);
            }
        }

        private void WithDrawOrder(object _orderNos)
        {
            string sMessage = string.Empty;
            // Orders are withdrawn one at a time. A failure is recorded and the loop continues,
            // giving text such as "[委托单123：reason][委托单124：reason]".
            foreach (long orderNo in (List<long>)_orderNos)
            {
                ResponseVO responseVO = Global.TradeLibrary.WithDrawOrder(new WithDrawOrderRequestVO { UserID = Global.UserID, OrderNo = orderNo });
                if (responseVO.RetCode != 0)
                {
                    sMessage = sMessage + "[委托单" + orderNo + "：" + responseVO.RetMessage.Trim() + "]";
                }
            }
            HandleCreated();
            Invoke(new StringObjCallback(WithDrawMessage), new object[] { sMessage });
        }

        /// <summary>
        /// 撤单结果显示在状态栏；各查询页随后重新查询
        /// </summary>
        private void WithDrawMessage(object sMessage)
        {
            // No recorded text means every call returned RetCode 0.
            if (sMessage.Equals(""))
            {
                FillInfoText("撤单成功", Global.RightColor, displayInfo);
            }
            else
            {
                FillInfoText((string)sMessage, Global.ErrorColor, displayInfo);
            }
            EnableControls(true, "数据提交完毕");
            buttonCancelF2.Enabled = true;
            // Picked up on the next tradeTime_Refresh tick.
            refreshFlag = true;
        }

        #endregion

        #region 成交详细信息

        /// <summary>
        /// Mono 的表格排序后不再触发 DataBindingComplete：合计行的颜色在此重设
        /// </summary>
        private void Grid_Sorted(object sender, EventArgs e)
        {
            if (sender == dgTrade)
            {
                HjF4();
            }
            else
            {
                HjF5((DataGridView)sender);
            }
        }

        /// <summary>
        /// 成交行的“详细信息”：查询该成交的对方，显示成交详细信息窗体
        /// </summary>
        private void dgTrade_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header clicks, other columns, and rows whose Certificate cell is not a
            // button.
            if (e.RowIndex < 0 || dgTrade.Columns[e.ColumnIndex].Name != "Certificate" || !(dgTrade[e.ColumnIndex, e.RowIndex] is DataGridViewButtonCell))
            {
                return;
            }
            DataGridViewRow row = dgTrade.Rows[e.RowIndex];
            // The casts require the cells to hold exactly long, double and int values; any other
            // type throws InvalidCastException.
            TradeOpp tradeOpp = new TradeOpp
            {
                TradeNO = (long)row.Cells["TradeNo"].Value,
                CommdityID = row.Cells["CommodityID"].Value.ToString(),
                CommdityName = row.Cells["CommodityName"].Value.ToString(),
                BuySell = row.Cells["B_S"].Value.ToString(),
                TradePrice = (double)row.Cells["Price"].Value,
                Number = (int)row.Cells["Qty"].Value,
                TransferPrice = (double)row.Cells["TransferPrice"].Value,
                TransferPL = (double)row.Cells["Liqpl"].Value,
                Fee = (double)row.Cells["Comm"].Value,
                Time = row.Cells["Time"].Value.ToString()
            };
            // The opponent query runs on the UI thread, so the window does not respond until the
            // server answers.
            TradeOrderOpponentResponse opponent = Global.TradeLibrary.TradeOpponentInfoQuery(new TradeOrderOpponentRequestVO { UserID = Global.UserID, TradeNO = tradeOpp.TradeNO });
            tradeOpp.OpponentID = opponent.OpponentID;
            tradeOpp.OpponentName = opponent.OpponentName;
            TradeOppoentFrm tradeOppoentFrm = new TradeOppoentFrm(tradeOpp);
            tradeOppoentFrm.ShowDialog(this);
            tradeOppoentFrm.Dispose();
        }

        #endregion

        #region 方向键

        /// <summary>
        /// 方向键在下单区的控件间移动光标（SetFocus）；光标移动了，按键不再交给控件
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The focused panel control is found before SetFocus runs. If focus has left it, the
            // key is consumed; otherwise, or when no panel control had focus, normal processing
            // continues.
            Control focused = Array.Find(new Control[] { comboCommodity, radioB, radioS, numericPrice, numericQty, buttonOrder, buttonAddPre }, c => c.Focused);
            SetFocus(keyData);
            if (focused != null && !focused.Focused)
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
