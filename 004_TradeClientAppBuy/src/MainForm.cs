using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

using TradeClientAppBuy.Library;

using TradeInterface.Zenvovel;
using TradeInterface.Zenvovel.DataVO;
using ToolsLibrary;
using ToolsLibrary.util;

namespace TradeClientAppBuy
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region -----预埋委托---------
        private void dgPreDelegateRefresh()
        {
            dsPreDelegate = XmlPreDelegate.GetDataSetByXml();//客户端获取数据源

            //显示已加载的所有市场的预埋委托单
            if (Global.MarketHT.Count > 1)
            {
                string stWhere = string.Empty;
                // Without a market id, the empty filter string loads orders from every market.
                if (queryMarketID != null && queryMarketID.Length > 0)
                {
                    stWhere += " MarKet= '" + queryMarketID + "'";
                }
                DataTable dt = XmlPreDelegate.GetDataViewByXml(stWhere, " ID asc").ToTable();
                dgPreDelegate.DataSource = dt;
            }
            else
            {
                // With only one market loaded, the whole stored table is bound unfiltered.
                dgPreDelegate.DataSource = dsPreDelegate.Tables[0]; //绑定查询数据到Grid
            }

            comboLoad();

            DataViewAddQueryF8Sum(dgPreDelegate); //增加合计行
        }

        /// <summary>
        /// 预埋委托全选
        /// </summary>
        private void selAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
            {
                dgPreDelegate.Rows[i].Cells[0].Value = false;
            }
        }

        /// <summary>
        /// 预埋委托选最近几笔
        /// </summary>
        private void btnTenCount_Click(object sender, EventArgs e)
        {
            int iCount = 0;//计数器

            for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
            {
                if (iCount < preOrderCount)
                {
                    // The total row is never checked, and it does not count toward preOrderCount.
                    if (dgPreDelegate.Rows[i].Cells["TransactionsCode"].Value.ToString() != "合计")
                    {
                        dgPreDelegate.Rows[i].Cells[0].Value = true;
                        iCount++;
                    }
                }
                else
                {
                    // Rows past the first preOrderCount selected ones are unchecked, so the
                    // selection is exactly the earliest rows in grid order.
                    dgPreDelegate.Rows[i].Cells[0].Value = false;
                }
            }
        }

        private void comCommodity_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comTranc_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 预埋委托界面查询事件
        /// </summary>
        private void buttonSel_Click(object sender, EventArgs e)
        {
            QueryF8();
        }

        /// <summary>
        /// 预埋委托 查询
        /// </summary>
        private void QueryF8()
        {
            try
            {
                string strWhere = " 1=1 ";

                if (Global.MarketHT.Count > 1 && queryMarketID != null && queryMarketID.Length > 0)
                {
                    strWhere += " and MarKet= '" + queryMarketID + "'";
                }

                if (comTranc.SelectedIndex != 0)
                {
                    strWhere += " and TransactionsCode= '" + comTranc.Text + "'";
                }

                if (comCommodity.SelectedIndex != 0)
                {
                    strWhere += " and  commodityCode = '" + comCommodity.Text + "'";
                }

                dgPreDelegate.DataSource = XmlPreDelegate.GetDataViewByXml(strWhere, " ID asc").ToTable();

                DataViewAddQueryF8Sum(dgPreDelegate);  //增加合计行
                selAll.Text = "全选";
            }
            catch (Exception ex)
            {
                WriteLog.WriteMsg("查询预埋委托信息错误：" + ex.Message);
            }
        }

        //预埋委托删除按钮
        private void buttonDel_Click(object sender, EventArgs e)
        {
            DeletePreDelegate();
        }

        /// <summary>
        /// 预埋委托删除
        /// </summary>
        private void DeletePreDelegate()
        {
            MessageForm msgForm;

            string op = "true";
            string id = string.Empty;
            string dispStr = string.Empty;

            // Iterating from the last row to the first gives the ids in reverse grid order, joined
            // with "_". The trailing separator is stripped before Split.
            for (int i = dgPreDelegate.Rows.Count - 1; i >= 0; i--)
            {
                if (dgPreDelegate["SelectFlag", i].Value != null && (bool)dgPreDelegate["SelectFlag", i].Value)
                {
                    id += dgPreDelegate.Rows[i].Cells[1].Value.ToString() + "_";
                }
            }

            if (!id.Equals(""))
            {
                msgForm = new MessageForm("删除预埋委托信息提示", "确定要删除选定的预埋委托单吗？", (int)MessageForm.msgBtnMode.btnMode_OkCancel);
                msgForm.Owner = this.ParentForm;
                msgForm.ShowDialog();
                msgForm.Dispose();

                // isOK is read after Dispose. The result is stored on the form object, not on its
                // window.
                if (msgForm.isOK)
                {
                    id = id.Remove(id.Length - 1);
                    string[] ids = id.Split('_');
                    op = XmlPreDelegate.DeleteXmlRows("id", ids);

                    if (op.Equals("true"))
                    {
                        dispStr = "删除成功！";
                    }
                    else
                    {
                        dispStr = "删除失败！";
                    }

                    // The grid is reloaded whether the delete succeeded or failed, so it matches
                    // the stored XML.
                    dgPreDelegateRefresh();
                }
            }
            else
            {
                dispStr = "请至少选择一条记录！";
            }

            if (!dispStr.Equals(""))
            {
                msgForm = new MessageForm("删除预埋委托结果", dispStr, (int)MessageForm.msgBtnMode.btnMode_Ok);
                msgForm.Owner = this.ParentForm;
                msgForm.ShowDialog();
                msgForm.Dispose();
            }
        }

        #region ---预埋委托 增加删除修改 为正式委托---
        //预埋委托批转为正式委托
        private void buttonOrder6_Click(object sender, EventArgs e)
        {
            // The throttle check comes first, so a repeated click inside the allowed interval does
            // nothing at all.
            if (CheckOrderByTime.CheckOrderTime(preOrderDateTime, isFirstClickPre))//按间隔时间来禁用发送委托按钮 
            {
                // Once the first send is made, later clicks are checked against the time stamped
                // by Order6.
                isFirstClickPre = false;
                //预埋委托的数据被清空,保存在会话不保存在客户端
                MessageForm msgForm = new MessageForm("委托操作", "确定提交所选预埋委托吗？", (int)MessageForm.msgBtnMode.btnMode_OkCancel);
                ArrayList arrOrder = new ArrayList();
                bool bChecked = false;
                idColumns.Clear();

                for (int i = 0; i <= dgPreDelegate.Rows.Count - 1; i++)
                {
                    if (dgPreDelegate["SelectFlag", i].Value != null && (bool)dgPreDelegate["SelectFlag", i].Value)
                    {
                        if (!bChecked)
                        {
                            bChecked = true;
                            // The confirmation is shown only once, on the first selected row
                            // found. Its isOK result is read after the loop, once every order has
                            // been built.
                            msgForm.Owner = this.ParentForm;
                            msgForm.ShowDialog();
                            msgForm.Dispose();
                        }

                        OrderRequestVO orderRequestVO = new OrderRequestVO();
                        orderRequestVO.UserID = Global.UserID;
                        orderRequestVO.CustomerID = dgPreDelegate["TransactionsCode", i].Value.ToString();//交易账户
                        orderRequestVO.BuySell = Global.StrToShort(Global.BuySellStrArr, dgPreDelegate["B_S", i].Value.ToString());//买卖标志
                        orderRequestVO.MarketID = dgPreDelegate["MarKet", i].Value.ToString();//预埋委托的市场
                        orderRequestVO.CommodityID = dgPreDelegate["commodityCode", i].Value.ToString();//商品代码
                        orderRequestVO.Price = Tools.StrToDouble(dgPreDelegate["price", i].Value.ToString());//价格
                        orderRequestVO.Quantity = Tools.StrToLong(dgPreDelegate["qty", i].Value.ToString());//数量
                        orderRequestVO.SettleBasis = Global.StrToShort(Global.SettleBasisStrArr, dgPreDelegate["O_L", i].Value.ToString());//开/平

                        orderRequestVO.LPrice = Tools.StrToDouble(dgPreDelegate["LPrice", i].Value.ToString());//触发价
                        orderRequestVO.CloseMode = Tools.StrToShort(dgPreDelegate["CloseMode", i].Value.ToString());//平仓方式
                        orderRequestVO.TimeFlag = Tools.StrToShort(dgPreDelegate["TimeFlag", i].Value.ToString());//时间标志

                        orderRequestVO.BillType = (short)EnumBillType.预埋委托;
                        arrOrder.Add(orderRequestVO);

                        // Cells[1] holds the stored order id. Its position in idColumns matches
                        // the order's position in arrOrder.
                        idColumns.Add(dgPreDelegate.Rows[i].Cells[1].Value.ToString());
                    }
                }

                // The whole batch is refused when more than preOrderCount rows are selected. In
                // that case nothing is sent, even after the confirmation dialog was answered.
                if (arrOrder.Count <= preOrderCount)
                {
                    if (bChecked)
                    {
                        if (msgForm.isOK)
                        {
                            ArrayList arrOrderPM = new ArrayList();
                            int removedCount = 0;
                            for (int i = 0; i < arrOrder.Count; i++)
                            {
                                OrderRequestVO order = (OrderRequestVO)arrOrder[i];

                                //获取对手价信息
                                if (GetOppInfo(order))
                                {
                                    arrOrderPM.Add(order);
                                }
                                else
                                {
                                    // Each skipped order shifts the later entries down by one, so
                                    // subtracting removedCount maps position i in arrOrder back to
                                    // its current slot in idColumns. This keeps idColumns
                                    // index-aligned with arrOrderPM, which OrderMessage6 relies
                                    // on.
                                    idColumns.RemoveAt(i - removedCount);
                                    removedCount++;
                                }
                            }

                            //委托及预埋委托不可用
                            EnableControls(false, "数据提交中");
                            buttonOrder6.Enabled = false;

                            //向后台提交预埋委托
                            WaitCallback orderArr2 = new WaitCallback(Order6);
                            ThreadPool.QueueUserWorkItem(orderArr2, arrOrderPM);
                        }
                    }
                    else
                    {
                        msgForm = new MessageForm("委托", "请至少选择一条记录！", (int)MessageForm.msgBtnMode.btnMode_Ok);
                        msgForm.Owner = this.ParentForm;
                        msgForm.ShowDialog();
                        msgForm.Dispose();
                    }
                }
                else
                {
                    string msgTitle = Global.M_ResourceManager.GetString("TradeStr_resultTitle");
                    MessageBox.Show(msgTitle, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        //预埋委托单批量
        private void Order6(Object _orderArr)
        {
            // The send time is stamped on the worker thread at the start of sending.
            // CheckOrderByTime measures the throttle interval from this time.
            preOrderDateTime = DateTime.Now;
            ArrayList orderArr = (ArrayList)_orderArr;

            // The array has one slot per submitted order, in the same order. If no order passed
            // GetOppInfo, it is empty and no callback is made.
            ResponseVO[] responseVOArr = new ResponseVO[orderArr.Count];
            for (int i = 0; i < orderArr.Count; i++)
            {
                OrderRequestVO _orderRequestVO = (OrderRequestVO)orderArr[i];
                responseVOArr[i] = dataProcess.Order(_orderRequestVO);
            }

            if (orderArr.Count > 0)
            {
                ResponseVOArrCallback _handler = new ResponseVOArrCallback(OrderMessage6);
                // Invoke needs a window handle to marshal onto the UI thread. Without that
                // callback the controls disabled before the send would never be re-enabled.
                HandleCreated();
                // Invoke blocks the pool thread until OrderMessage6 finishes on the UI thread.
                this.Invoke(_handler, new object[] { responseVOArr });
            }
        }

        //预埋委托单返回信息处理
        private void OrderMessage6(ResponseVO[] responseVOArr)
        {
            bool bResult = true;
            String stInfo = string.Empty;
            ArrayList arrDelID = new ArrayList();

            for (int i = 0; i < responseVOArr.Length; i++)
            {
                ResponseVO responseVO = responseVOArr[i];

                if (responseVO.RetCode != 0)
                {
                    bResult = false;
                    // idColumns[i] is read by the same index as responseVOArr[i]. This holds only
                    // while idColumns was trimmed in step with arrOrderPM before the send was
                    // queued.
                    stInfo += "[预埋委托单" + idColumns[i] + "：" + responseVO.RetMessage.Trim() + "]";
                }
                else
                {
                    // Only orders the exchange accepted (RetCode 0) are collected for removal from
                    // local storage. Rejected ones stay listed so they can be resent.
                    arrDelID.Add(idColumns[i]);
                }
            }

            if (!bResult)
            {
                FillInfoText(stInfo, Global.ErrorColor, displayInfo);
            }

            //设置有效
            EnableControls(true, "数据提交完毕");
            buttonOrder6.Enabled = true;

            // Cleared only after both loops have used it, because buttonOrder6_Click refills it on
            // the next send.
            idColumns.Clear();//清空idColumn数据
            //成功就有数据
            if (arrDelID.Count > 0)
            {
                // Sent orders are deleted from the XML store before the grid is rebuilt, so the
                // refresh no longer shows them.
                XmlPreDelegate.DeleteXmlRows("id", (string[])arrDelID.ToArray(typeof(string)));
                dgPreDelegateRefresh();//刷新预埋委托列表

                refreshFlag = true;// 刷新预埋委托标识
            }
        }

        #endregion
        #endregion

        #region  ------合计行函数-------
        /// <summary>
        /// 预埋委托-设置行背景色
        /// </summary>
        private void dgPreDelegate_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
            {
                if (dgPreDelegate.Rows[i].Cells["TransactionsCode"].Value.ToString().Trim() == "合计")
                {
                    dgPreDelegate.Rows[i].DefaultCellStyle.BackColor = Color.LightPink;
                    dgPreDelegate.Rows[i].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// 增加查询F8合计行
        /// </summary>
        /// <param name="dataGridView"></param>
        private void DataViewAddQueryF8Sum(DataGridView dataGridView)
        {
            if (dataGridView.DataSource == null)
            {
                return;
            }

            DataTable OrgView; //界面对应的datagridview
            OrgView = (DataTable)dataGridView.DataSource;

            // No total row is added when there are fewer than two rows. With a single order or
            // none, the grid shows only the data.
            if (OrgView.Rows.Count < 2)
            {
                return;
            }

            // The AutoID column lets sorting keep the total row last. Data rows get "1" and the
            // total row gets "2", and the column sort puts AutoID first.
            OrgView.Columns.Add("AutoID");

            int qty = 0;

            foreach (DataRow el in OrgView.Rows)
            {
                // Every Qty value must parse as an int, or int.Parse throws here.
                qty += int.Parse(el["Qty"].ToString());
                el["AutoId"] = "1";
            }

            //增加合计行数据
            {
                DataRow myNewRow = OrgView.NewRow(); //在myTable中添加行对象

                myNewRow["TransactionsCode"] = "合计";
                // Rows.Count is read before the total row is added, so it counts data rows only.
                // For example, 3 orders give "共3条".
                myNewRow["CommodityCode"] = "共" + OrgView.Rows.Count + "条";

                myNewRow["Qty"] = qty;

                myNewRow["AutoID"] = "2";

                OrgView.Rows.Add(myNewRow); //在myTable中添加DataRow对象
                dataGridView.Columns["AutoId"].Visible = false;
            }
        }

        /// <summary>
        /// 预埋委托-合计行-排序方式
        /// </summary>
        private void dgPreDelegate_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                return;
            }

            DataTable order = (DataTable)dgPreDelegate.DataSource;

            try
            {
                // A source without an AutoID column makes this sort throw. The catch then sorts by
                // the clicked column alone.
                order.DefaultView.Sort = " AutoID ASC, " + dgPreDelegate.Columns[e.ColumnIndex].Name.ToString() + m_order;
            }
            catch (Exception)
            {
                order.DefaultView.Sort = " " + dgPreDelegate.Columns[e.ColumnIndex].Name.ToString() + m_order;
            }
            finally
            {
                // The direction flips after every header click, whichever sort took effect, so the
                // next click reverses the order.
                if (m_order == " ASC ")
                {
                    m_order = " Desc ";
                }
                else
                {
                    m_order = " ASC ";
                }
            }
        }

        /// <summary>
        /// 双击行删除预埋委托
        /// </summary>
        private void dgPreDelegate_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1 &&
                dgPreDelegate.Rows[e.RowIndex].Cells["TransactionsCode"].Value.ToString() != "合计")
            {
                MessageForm msgForm;

                string op = "true";
                string[] ids;
                string id = string.Empty;
                string dispStr = string.Empty;

                id = dgPreDelegate.Rows[e.RowIndex].Cells[1].Value.ToString();

                // An empty id cell gives the same prompt as deleting with no row selected.
                if (!id.Equals(""))
                {
                    msgForm = new MessageForm("删除预埋委托信息提示", "确定要删除选定的预埋委托单吗？", (int)MessageForm.msgBtnMode.btnMode_OkCancel);
                    msgForm.Owner = this.ParentForm;
                    msgForm.ShowDialog();
                    msgForm.Dispose();

                    if (msgForm.isOK)
                    {
                        ids = new string[] { id };
                        op = XmlPreDelegate.DeleteXmlRows("id", ids);

                        if (op.Equals("true"))
                        {
                            dispStr = "删除成功！";
                        }
                        else
                        {
                            dispStr = "删除失败！";
                        }

                        dgPreDelegateRefresh();
                    }
                }
                else
                {
                    dispStr = "请至少选择一条记录！";
                }

                if (!dispStr.Equals(""))
                {
                    msgForm = new MessageForm("删除预埋委托结果", dispStr, (int)MessageForm.msgBtnMode.btnMode_Ok);
                    msgForm.Owner = this.ParentForm;
                    msgForm.ShowDialog();
                    msgForm.Dispose();
                }
            }
        }

        /// <summary>
        /// 点击预埋行时，控制选中复选框只能选择10条，已选择行除外
        /// </summary>
        private void dgPreDelegate_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            #region 点击选中处理
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                bool isCheck = false;

                //富客户端，第一段单击是焦点，第二次单击是真正单击..如果入事件内会触发两次click事件..此处只需触发一次.这个地方很隐蔽
                dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;

                if (dgPreDelegate.Rows[e.RowIndex].Cells["TransactionsCode"].Value.ToString() != "合计")
                {
                    #region 限制选择10条并且可以选择已选但是未保存委托的
                    int index = 0;
                    for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
                    {
                        if (dgPreDelegate["SelectFlag", i].Value != null && (bool)dgPreDelegate["SelectFlag", i].Value)
                        {
                            //如果为当前行设置为true，否则会出现截止该行第10行的数据被选上
                            if (e.RowIndex == i)
                            {
                                isCheck = true;
                            }
                            index += 1;
                            // The count stops at 10, which is enough to decide whether the
                            // selection limit is reached.
                            if (index == 10)
                            {
                                break;
                            }
                        }
                    }

                    // A tenth-or-later click on a row that is already checked still passes, so it
                    // can be unchecked. Any new row beyond ten is blocked and made read-only.
                    if (index >= 10 && !isCheck)//当选择超过10条处理
                    {
                        string msgTitle = Global.M_ResourceManager.GetString("TradeStr_resultTitle");
                        MessageBox.Show(msgTitle, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Setting ReadOnly stops the grid's own checkbox toggle for this click.
                        dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                    }
                    else
                    {
                        if (dgPreDelegate["SelectFlag", e.RowIndex].Value != null)
                        {
                            if (!(bool)dgPreDelegate["SelectFlag", e.RowIndex].Value)
                            {
                                dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = true;
                            }
                            else
                            {
                                dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
                            }

                        }
                        else
                        {
                            dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                }
            }
            #endregion
        }
        #endregion

        #region   -----资金-----
        //资金信息查询
        private void QueryFundsInfoLoad()
        {
            // The callback is created here so the worker thread can pass the funds result back
            // through Invoke.
            lstVFundsFill = new StringObjCallback(LstVFundsFill);

            //询价时委托及预埋委托不可用
            EnableControls(false, "数据查询中");

            WaitCallback queryFundsInfo = new WaitCallback(QueryFundsInfo);
            ThreadPool.QueueUserWorkItem(queryFundsInfo, null);
        }

        //资金信息查询
        private void QueryFundsInfo(Object _commodityID)
        {
            FirmInfoResponseVO _firmInfo = dataProcess.QueryFundsInfo();

            HandleCreated();
            this.Invoke(lstVFundsFill, new object[] { _firmInfo });
        }
        #endregion
    }
}
