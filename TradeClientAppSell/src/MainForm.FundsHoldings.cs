/*
 * Runs the main form's funds and holdings screens: the preset-order grid, with its total row,
 * header sorting, ten-row checkbox limit and double-click deletion; the funds list view; the
 * holding summary and detail grids, with their totals and combo-box filters; and the
 * funds-transfer window. Each query follows the same path: the *Load method stores a callback
 * delegate in a field, disables the controls and queues a worker on the thread pool. The worker
 * calls dataProcess, then uses Invoke to run the callback on the UI thread, which fills the
 * control and re-enables the controls. The callback field must therefore be set before the worker
 * is queued. The total rows are marked by "合计" in TransactionsCode or CommodityID, and the filter
 * methods and click handlers check for that mark.
 */
namespace TradeClientAppSell
{
	using System;
	using System.Windows.Forms;
	using System.Threading;
	using System.Drawing;
	using TradeInterface.Zenvovel.DataVO;
	using TradeClientAppSell.Library;
	using System.Data;
	#region 主窗体
	/// <summary>
	/// MainForm 的摘要说明。
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region 查询预埋后添加汇总信息
		/// <summary>
		/// 查询预埋后添加汇总信息
		/// </summary>
		/// <param name="dataGridView"></param>
		private void DataViewAddQueryF8Sum(DataGridView dataGridView)
		{
			//for DataTable
			if(dataGridView.DataSource == null)
			{
				// With no bound source there is nothing to total, and the grid is left as it is.
				return;
			}
			// The cast assumes the grid is bound directly to a DataTable; a DataView or any other
			// source throws InvalidCastException here.
			DataTable dt=(DataTable)(dataGridView.DataSource);
			// With zero or one row no total row is added. For example, two rows with Qty 3 and 5
			// get a third row with Qty 8.
			if((dt.Rows.Count)<2)
			{
				return;
			}

            // AutoID is a helper sort key: data rows get "1" and the total row gets "2", so the
            // header-click sort, which puts " AutoID ASC" first, keeps the total last.
            // DataColumnCollection.Add throws DuplicateNameException if the column already exists,
            // so this method must run only once per freshly bound table.
            dt.Columns.Add("AutoID");
			int sumCount = 0;
            foreach (DataRow dr in dt.Rows)
			{
				// Every Qty must parse as an int; an empty or non-numeric value throws
				// FormatException, and the method then stops before any total row is added.
				sumCount=sumCount+int.Parse(dr["Qty"].ToString());
                // DataRow column lookup falls back to a case-insensitive match, so "AutoId"
                // resolves to the "AutoID" column added above.
                dr["AutoId"] = "1";
			}
			// NewRow returns a detached row, so the row count read on the next lines still counts
			// only the data rows.
			DataRow drNew= dt.NewRow();
			drNew["TransactionsCode"]="合计";
			// The count is read before the total row is added. With 2 data rows the cell reads
			// "共2条".
			drNew["CommodityCode"]="共" +  dt.Rows.Count+ "条";
			drNew["Qty"]=sumCount;
            drNew["AutoID"] = "2";
			dt.Rows.Add(drNew);
            // This hides the helper column on the preset-order grid, so the sort key never shows
            // to the user.
            dgPreDelegate.Columns["AutoID"].Visible = false; 
		}
		#endregion

		#region 获取预埋委托信息
        /// <summary>
        /// 点击列头时排序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dgPreDelegate_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Column 0 is the checkbox column that CellClick toggles, and it is never used as a
			// sort key.
			if(e.ColumnIndex==0)
			{
				return;
			}
            // This cast assumes the preset-order grid is bound to a DataTable, as
            // DataViewAddQueryF8Sum also requires.
            DataTable dt = (DataTable)(dgPreDelegate.DataSource);
			try
			{
                // Sorting first by AutoID keeps the total row below the data rows in either
                // direction, for example " AutoID ASC, Qty Desc ". A table that was never totalled
                // has no AutoID column, so setting Sort throws, and the catch block retries with
                // the clicked column alone.
                dt.DefaultView.Sort = " AutoID ASC, " + dgPreDelegate.Columns[e.ColumnIndex].Name.ToString() + m_order;
			}
			catch(Exception)
			{
                // Fallback sort by the clicked column only. If this also throws, the exception
                // leaves the handler after the finally block has run.
                dt.DefaultView.Sort = " " + dgPreDelegate.Columns[e.ColumnIndex].Name.ToString() + m_order;
			}
			finally
			{
				// m_order flips after every click, whether the sort succeeded or not. The
				// direction is shared by all columns, so the first click on a new column uses
				// whatever direction the previous click left.
				if(m_order==" ASC ")
				{
					m_order=" Desc ";
				}
				else
				{
					m_order=" ASC ";
				}
			}
		}

        /// <summary>
        /// 双击时删除预埋委托
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void dgPreDelegate_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on the column header arrives with RowIndex -1 and is ignored.
			if(e.RowIndex > -1)
			{
                // The total row is not a stored order and cannot be deleted.
                if (dgPreDelegate.Rows[e.RowIndex].Cells["TransactionsCode"].Value.ToString() != "合计")
                {
                    MessageForm messageForm;
                    String flag = "true";
                    String str = String.Empty;
                    String cue = String.Empty;
                    // Cells[1] holds the id that is used as the key for the "id" match in the XML
                    // store.
                    str = dgPreDelegate.Rows[e.RowIndex].Cells[1].Value.ToString();
                    // An empty id shows the "select a record" message instead of asking for
                    // confirmation.
                    if (!str.Equals(""))
                    {
                        // A modal confirmation dialog owned by the parent form, so it stays on top
                        // of the main window.
                        messageForm = new MessageForm("删除预埋委托信息提示", "确定要删除选定的预埋委托单吗？", 0);
                        messageForm.Owner = this.ParentForm;
                        messageForm.ShowDialog();
                        messageForm.Dispose();
                        // Deletion runs only when the user confirmed; if the user declines, cue
                        // stays empty and no result dialog is shown.
                        if (messageForm.isOK)
                        {
                            String[] deleteIDList ={ str };
                            // DeleteXmlRows reports success as a string, and only the exact text
                            // "true" counts as success. The grid is refreshed after either
                            // outcome.
                            flag = XmlPreDelegate.DeleteXmlRows("id", deleteIDList);

                            if (flag.Equals("true"))
                            {
                                cue = "删除成功！";
                            }
                            else
                            {
                                cue = "删除失败！";
                            }
                            // 刷新DataGridView控件显示
                            dgPreDelegateRefresh();
                        }
                    }
                    else
                    {
                        cue = "请至少选择一条记录！";
                    }

                    // cue is empty only when the user declined the confirmation.
                    if (!cue.Equals(""))
                    {
                        messageForm = new MessageForm("删除预埋委托结果", cue, 1);
                        messageForm.Owner = this.ParentForm;
                        messageForm.ShowDialog();
                        messageForm.Dispose();
                    }
                }
			}
		}

        /// <summary>
        /// 点击单元格时修改状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPreDelegate_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the checkbox column of data rows are handled here.
            if (e.ColumnIndex == 0 && e.RowIndex > -1)
            {
                bool flagClick = false;
                // The cell is made editable first. It is set back to read-only when the limit
                // blocks the click or the row is the total row.
                dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = false;
                if (dgPreDelegate.Rows[e.RowIndex].Cells["TransactionsCode"].Value.ToString() != "合计")
                {
                    int isClickNum = 0;
                    // This loop counts the checked rows and stops at 10. flagClick records whether
                    // the clicked row is one of the counted checked rows.
                    for (int j = 0; j < dgPreDelegate.Rows.Count; j++)
                    {
                        if (dgPreDelegate["SelectFlag", j].Value != null && (bool)dgPreDelegate["SelectFlag", j].Value == true)
                        {
                            if (e.RowIndex == j)
                            {
                                flagClick = true;
                            }
                            isClickNum++;
                            if (isClickNum == 10)
                            {
                                break;
                            }
                        }
                    }
                    // At most 10 rows may be checked at once. With 10 already checked, clicking an
                    // unchecked row shows the resource message and locks the cell. Clicking a row
                    // that is already checked is allowed, because flagClick is true, so that row
                    // can be unchecked.
                    if (isClickNum >= 10 && !flagClick)
                    {
                        // The message text comes from the resource key "TradeStr_resultTitle".
                        String strMessage = Global.M_ResourceManager.GetString("TradeStr_resultTitle");
                        MessageBox.Show(strMessage, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                        return;
                    }
                    // This toggles the checkbox. A null value counts as unchecked, so the first
                    // click on a fresh row sets it to true.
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
                else
                {
                    // The total row's checkbox stays read-only, so it can never be selected.
                    dgPreDelegate.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                }
            }
        }
		#endregion

		#region 查询资金数据
		/// <summary>
		/// 查询资金数据
		/// </summary>
        private void QueryFundsInfoLoad()
        {
            // The worker invokes this delegate field, so it must be assigned before the work item
            // is queued.
            lstVFundsFill = new StringObjCallback(LstVFundsFill);
            // The controls stay disabled until LstVFundsFill re-enables them at its end.
            EnableControls(false,"数据查询中");
            WaitCallback wcl = new WaitCallback(QueryFundsInfo);
            ThreadPool.QueueUserWorkItem(wcl, null);
        }
        /// <summary>
        /// Runs on a thread-pool thread. The state argument is the null passed by
        /// QueryFundsInfoLoad and is not read.
        /// </summary>
        private void QueryFundsInfo(Object state)
        {
            // The server query runs here, away from the UI thread, so the form stays responsive
            // while it waits.
            FirmInfoResponseVO firmInfoResponseVO = dataProcess.QueryFundsInfo();
            HandleCreated();
            // Invoke marshals the fill onto the UI thread and blocks this worker until
            // LstVFundsFill returns.
            this.Invoke(lstVFundsFill, new Object[] {firmInfoResponseVO});
        }

        /// <summary>
        /// 处理回来数据
        /// </summary>
        /// <param name="firmInfoResponseVO"></param>
        private void LstVFundsFill(Object _firmInfoResponseVO)
		{
			//创建一个图片列表
			ImageList imageList=new ImageList();
			// The list uses this 1x15 image list only for its size: it sets each row's height to
			// 15 pixels without showing a visible icon.
			imageList.ImageSize=new System.Drawing.Size(1,15);
			//设置listView1的图片为刚刚创建的列表，释放上次创建的列表
			lstVFunds.SmallImageList?.Dispose();
			lstVFunds.SmallImageList=imageList;
            FirmInfoResponseVO firmInfoResponseVO = (FirmInfoResponseVO)_firmInfoResponseVO;
            string codeStr = string.Empty;
            // This joins the codes, each followed by '/'. For example, codes A and B give "A/B/".
            // With no codes the string stays empty, and the Code item is skipped later.
            for (int i = 0; i < firmInfoResponseVO.CDS.Count; i++)
            {
                Code codeVO = firmInfoResponseVO.CDS[i];
                codeStr = codeStr + codeVO.CD + "/";
            }
            // Builds the firm text as ID followed by the trimmed name in parentheses, for example
            // "1001(Name)".
            String stringFirmAll = firmInfoResponseVO.FirmID + "(" + firmInfoResponseVO.FirmName.Trim() + ")";

            // Clear removes both the columns and the items, so every fill rebuilds the list from
            // nothing.
            lstVFunds.Clear();
            try
            {
                // In m_strItems, '|' separates column groups and ';' separates the items in a
                // group. Each group adds a name/value column pair and widens groupBoxMoney by 354.
                // For example, "FirmID;Margin|Comm" gives 4 columns and a width of 708: row 0
                // shows FirmID and then Comm, and row 1 shows Margin.
                string[] strColumnListsArr = fundsItemInfo.m_strItems.Split('|');
                for (int index = 0; index < strColumnListsArr.Length; index++)
                {
                    lstVFunds.Columns.Add("项目", 140, HorizontalAlignment.Left);
                    lstVFunds.Columns.Add("项目值", 190, HorizontalAlignment.Right);
                    groupBoxMoney.Width = 354 * (index + 1);
                    string[] strColumnArr = strColumnListsArr[index].Split(';');
                    for (int sI = 0; sI < strColumnArr.Length; sI++)
                    {
                        ListViewItem lvi = null;
                        // If an earlier group already created the row at position sI, this group's
                        // name and value are added to it as more subitems; otherwise the first
                        // matching branch creates a new row.
                        if (sI < lstVFunds.Items.Count)
                        {
                            lvi = lstVFunds.Items[sI];
                        }
                        // Keys are matched exactly and are case-sensitive, and an unknown key adds
                        // nothing. A known key must also be present in m_htItemInfo, or
                        // colItemInfo is null and the NullReferenceException is caught below.
                        if (strColumnArr[sI].Equals("FirmID"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["FirmID"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(stringFirmAll);
                        }
                        if (strColumnArr[sI].Equals("Jysqy"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Jysqy"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            // The displayed value comes from the response field chosen in each
                            // branch, not from a field with the same name as the key. Here Jysqy
                            // shows InitFund; later branches map HoldGain to YesterdayBail and
                            // DynRight to YesterdayFL.
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.InitFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("HoldGain"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["HoldGain"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.YesterdayBail, decimals));
                        }
                        if (strColumnArr[sI].Equals("DynRight"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["DynRight"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.YesterdayFL, decimals));
                        }
                        if (strColumnArr[sI].Equals("Margin"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Margin"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CurrentBail, decimals));
                        }
                        if (strColumnArr[sI].Equals("Lfpl"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Lfpl"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CurrentFL, decimals));
                        }
                        if (strColumnArr[sI].Equals("FreezFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["FreezFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.OrderFrozenFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("FreezComm"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["FreezComm"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.OtherFrozenFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("RealFunds"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["RealFunds"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.RealFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("Comm"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Comm"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.Fee, decimals));
                        }
                        if (strColumnArr[sI].Equals("SellAboutM"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["SellAboutM"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.SellAboutM, decimals));
                        }
                        if (strColumnArr[sI].Equals("TransLiqpl"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["TransLiqpl"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.TransferPL, decimals));
                        }
                        if (strColumnArr[sI].Equals("CollectionPL"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["CollectionPL"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CollectionPL, decimals));
                        }
                        if (strColumnArr[sI].Equals("AddFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["AddFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CurrentRight, decimals));
                        }
                        if (strColumnArr[sI].Equals("Ioamt"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Ioamt"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.InOutFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("MarginAmt"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["MarginAmt"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.HoldingPL, decimals));
                        }
                        if (strColumnArr[sI].Equals("ChkFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["ChkFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.OtherChange, decimals));
                        }
                        if (strColumnArr[sI].Equals("Empty"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Empty"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            // Empty adds its configured name with a blank value, which works as a
                            // spacer row in the group.
                            lvi.SubItems.Add("");
                        }
                        if (strColumnArr[sI].Equals("GoodsFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["GoodsFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.GoodsFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("IssueFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["IssueFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.IssueFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("CurrentFund"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["CurrentFund"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CurrentFund, decimals));
                        }
                        if (strColumnArr[sI].Equals("CommodityValue"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["CommodityValue"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.CommodityValue, decimals));
                        }
                        if (strColumnArr[sI].Equals("ServiceFee"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["ServiceFee"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.Comm, decimals));
                        }
                        if (strColumnArr[sI].Equals("RegWarHoseFee"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["RegWarHoseFee"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(HandleData(firmInfoResponseVO.RegWarHoseFee, decimals));
                        }
                        if (strColumnArr[sI].Equals("Status"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Status"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            // Status is cast to int and used as an index into FirmStatusStrArr. An
                            // out-of-range status throws IndexOutOfRangeException, which is caught
                            // below.
                            lvi.SubItems.Add(Global.FirmStatusStrArr[(int)firmInfoResponseVO.Status]);
                        }
                        if (strColumnArr[sI].Equals("Cur_Open"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Cur_Open"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            // Open counts are shown with plain ToString, without the two-decimal
                            // formatting that HandleData applies.
                            lvi.SubItems.Add(firmInfoResponseVO.CurrentOpen.ToString());
                        }
                        if (strColumnArr[sI].Equals("Virtual_Open"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Virtual_Open"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(firmInfoResponseVO.CurMHolding.ToString());
                        }
                        if (strColumnArr[sI].Equals("Zjaql"))
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Zjaql"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            // The ratio is (RealFund + CurrentBail) * 100 / CurrentBail. For
                            // example, RealFund 50 and CurrentBail 100 give 150, shown as
                            // "150.00%". A zero or negative CurrentBail shows 999.99, which also
                            // avoids dividing by zero.
                            double maxL = 0.0;
                            if (firmInfoResponseVO.CurrentBail <= 0)
                            {
                                maxL = 999.99;
                            }
                            else
                            {
                                maxL = (firmInfoResponseVO.RealFund + firmInfoResponseVO.CurrentBail) * 100 / firmInfoResponseVO.CurrentBail;
                            }
                            // Values above 999.999 are capped at 999.99.
                            if (maxL > 999.999)
                            {
                                maxL = 999.99;
                            }
                            else if (maxL > 99.99 && maxL < 100)
                            {
                                // Values between 99.99 and 100 are set to 99.99 so that N2
                                // rounding doesn't show 100.00. For example, 99.996 is shown as
                                // "99.99%", while exactly 100 is left as "100.00%".
                                maxL = 99.99;
                            }
                            lvi.SubItems.Add(HandleData(maxL, decimals) + "%");
                        }
                        // The Code row is added only when at least one code was returned.
                        if (strColumnArr[sI].Equals("Code") && codeStr.Length > 0)
                        {
                            ColItemInfo colItemInfo = (ColItemInfo)fundsItemInfo.m_htItemInfo["Code"];
                            if (lvi == null)
                            {
                                lvi = new ListViewItem(colItemInfo.name);
                                lstVFunds.Items.Add(lvi);
                            }
                            else
                            {
                                lvi.SubItems.Add(colItemInfo.name);
                            }
                            lvi.SubItems.Add(codeStr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the list is shown in a message box. The rows built
                // so far stay in place, and the controls are still re-enabled on the next line.
                MessageBox.Show(ex.Message);
            }
            EnableControls(true, "数据查询完毕");
		}

        private string HandleData(double d , int decimals)
        {
            // The plain ToString result is the fallback if formatting throws. N2 uses the current
            // culture's group separators and two decimals, for example 1234.5 gives "1,234.50".
            string returnStr=d.ToString();
            try
            {
                returnStr = String.Format("{0:N2}", d);
            }
            catch (Exception)
            {
            }
            return returnStr;
        }

		#endregion

		#region 资金转账
        /// <summary>
        /// 资金转账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonFundsTransfer_Click(object sender, EventArgs e)
        {
            // Global.HtForm keeps one FundsTransfer window per key. A later click restores that
            // window from the minimized state and brings it to the front instead of opening a
            // second one.
            if (Global.HtForm["fundsTransfer"] == null)
            {
                // The transfer address comes from the "AddressTransfer" config entry, cast to
                // String.
                fundsTransfer = new FundsTransfer((String)Global.HTConfig["AddressTransfer"]);
                fundsTransfer.Show();
                Global.HtForm.Add("fundsTransfer", fundsTransfer);
            }
            else
            {
                fundsTransfer = (FundsTransfer)Global.HtForm["fundsTransfer"];
                fundsTransfer.WindowState = System.Windows.Forms.FormWindowState.Normal;
                fundsTransfer.Activate();
            }
        }
		#endregion

		#region 持仓信息查询
		/// <summary>
		/// 持仓信息查询
		/// </summary>
        private void QueryHoldingInfoLoad()
		{
            // The view is reset to summary mode, with the summary grid shown, before the query is
            // sent.
            IsFTime = true;
            radioHdCollect.Checked = true;
            radioHdDetail.Checked = false;
            dgHoldingCollect.Visible = true;
            dgHoldingDetail.Visible = false;
            HoldingQueryRequestVO holdingQueryRequestVO = new HoldingQueryRequestVO();
            holdingQueryRequestVO.UserID = Global.UserID;
            // The callback field must be set before the worker is queued, because QueryHoldingInfo
            // invokes it.
            dgHoldingFill = new DateSetCallback(DgHoldingFill);
            EnableControls(false,"数据查询中");
            WaitCallback wcl = new WaitCallback(QueryHoldingInfo);
            // The request object is passed as the work item's state and cast back inside the
            // worker.
            ThreadPool.QueueUserWorkItem(wcl, holdingQueryRequestVO);
		}
        private void QueryHoldingInfo(Object _holdingQueryRequestVO)
        {
            HoldingQueryRequestVO holdingQueryRequestVO = (HoldingQueryRequestVO)_holdingQueryRequestVO;
            // The server query runs on the pool thread; only the grid fill runs on the UI thread,
            // through Invoke.
            DataSet holdingDataSet = dataProcess.QueryHoldingInfo(holdingQueryRequestVO);
            HandleCreated();
            this.Invoke(dgHoldingFill, new Object[] { holdingDataSet});
        }

        /// <summary>
        /// 持仓信息查询
        /// </summary>
        private void QueryHoldingDetailInfoLoad()
        {
            // The direction combo is rebuilt. Index 0 ("全部") is selected before the other items
            // are added. Indexes 1 and 2 map to BuySellStrArr[1] and [2] in the detail filters.
            comboB_SF5.Items.Clear();
            comboB_SF5.Items.Add("全部");
            comboB_SF5.SelectedIndex = 0;
            comboB_SF5.Items.Add("买入");
            comboB_SF5.Items.Add("卖出");
            HoldingDetailRequestVO holdingDetailRequestVO = new HoldingDetailRequestVO();
            holdingDetailRequestVO.UserID = Global.UserID;
            // The detail callback is stored before queuing, as in the other query paths.
            dgHoldingDetailFill = new DateSetCallback(DgHoldDetailFill);
            WaitCallback wcl = new WaitCallback(QueryHoldingDetailInfo);
            // The controls stay disabled until DgHoldDetailFill re-enables them.
            EnableControls(false,"数据查询中");
            ThreadPool.QueueUserWorkItem(wcl, holdingDetailRequestVO);
        }

        private void QueryHoldingDetailInfo(Object _holdingDetailRequestVO)
        {
            HoldingDetailRequestVO holdingDetailRequestVO = (HoldingDetailRequestVO)_holdingDetailRequestVO;
            DataSet holdingDetailDataSet = dataProcess.QueryHoldingDetailInfo(holdingDetailRequestVO);
            HandleCreated();
            // Invoke blocks this worker until the detail grid has been filled on the UI thread.
            this.Invoke(dgHoldingDetailFill, new Object[] { holdingDetailDataSet });
        }

        #region 汇总查询
        private void DgHoldingFill(DataSet holdingDataSet)
        {
            // This expects a table named "Holding" in the returned DataSet. The view wraps that
            // table, so the filter can change later without a new query.
            DataView dataView = new DataView(holdingDataSet.Tables["Holding"]) ;
            // " 1=1 " lets each condition be appended with " and ". Index 0 of either combo means
            // no filter. Single quotes are doubled so that a value such as A'B becomes 'A''B' in
            // the filter expression.
            string rowfilter = " 1=1 ";
            //外汇类型
            if (comboCommodityF4.SelectedIndex != 0)
            {
                rowfilter = rowfilter + " and CommodityID = '" + comboCommodityF4.Text.Replace("'", "''") + "'";
            }
            //交易商
            if (comboTrancF4.SelectedIndex != 0)
            {
                rowfilter = rowfilter + " and TransactionsCode= '" + comboTrancF4.Text.Replace("'", "''") + "'";
            }
            dataView.RowFilter = rowfilter;

            dgHoldingCollect.DataSource = dataView;
            DataViewAddHoldingSum(dataView);

            for (int i = 0; i < dgHoldingCollect.Columns.Count; i++)
            {
                // Column settings are looked up by the column's name. A column with no entry keeps
                // its defaults and stays visible.
                ColItemInfo colItemInfo = (ColItemInfo)holdingItemInfo.m_htItemInfo[dgHoldingCollect.Columns[i].Name];
                if (colItemInfo != null)
                {
                    dgHoldingCollect.Columns[i].HeaderText = colItemInfo.name;
                    dgHoldingCollect.Columns[i].MinimumWidth = colItemInfo.width;
                    dgHoldingCollect.Columns[i].FillWeight = colItemInfo.width;
                    dgHoldingCollect.Columns[i].DefaultCellStyle.Format = colItemInfo.format;
                    // Only a sortID of exactly 1 makes the column sortable by clicking its header.
                    if (colItemInfo.sortID == 1)
                    {
                        dgHoldingCollect.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                    else
                    {
                        dgHoldingCollect.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    // A column is shown only when its name is one whole item of the item string.
                    if ((";" + holdingItemInfo.m_strItems).Contains(";" + dgHoldingCollect.Columns[i].Name + ";") == false)
                    {
                        dgHoldingCollect.Columns[i].Visible = false;
                    }
                }
            }
            HjF5HoldingCollect(dgHoldingCollect);
            // The controls are re-enabled only after the columns are configured. An exception
            // earlier in the method leaves them disabled.
            EnableControls(true,"数据查询完毕");
        }
        #endregion

        #region 明细查询
        private void DgHoldDetailFill(DataSet holdingDetailDataSet)
        {
            // This expects a table named "HoldingDetail". The filter rules match the summary grid,
            // with a buy/sell condition added.
            DataView dataView = new DataView(holdingDetailDataSet.Tables["HoldingDetail"]);
            string rowfilter = " 1=1 ";
            //外汇类型
            if (comboCommodityF4.SelectedIndex != 0)
            {
                rowfilter = rowfilter + " and CommodityID = '" + comboCommodityF4.Text.Replace("'", "''") + "'";
            }
            //交易商
            if (comboTrancF4.SelectedIndex != 0)
            {
                rowfilter = rowfilter + " and TransactionsCode= '" + comboTrancF4.Text.Replace("'", "''") + "'";
            }
            //买卖方向
            if (comboB_SF5.SelectedIndex == 1)
            {
                // The direction filter compares B_S with BuySellStrArr[1] for "买入" and with
                // BuySellStrArr[2] for "卖出".
                rowfilter = rowfilter + " and B_S = '" + Global.BuySellStrArr[1] +"' ";
            }
            else if (comboB_SF5.SelectedIndex == 2)
            {
                rowfilter = rowfilter + " and B_S = '" + Global.BuySellStrArr[2] + "' ";
            }
            dataView.RowFilter = rowfilter;

            // The grid is bound to the filtered view, and the detail total is then added to that
            // view.
            dgHoldingDetail.DataSource = dataView;

            DataViewAddDetailHoldingSum(dataView);
            
            for (int i = 0; i < dgHoldingDetail.Columns.Count; i++)
            {
                ColItemInfo colItemInfo = (ColItemInfo)holdingDetailItemInfo.m_htItemInfo[dgHoldingDetail.Columns[i].Name];
                if (colItemInfo != null)
                {
                    dgHoldingDetail.Columns[i].HeaderText = colItemInfo.name;
                    dgHoldingDetail.Columns[i].MinimumWidth = colItemInfo.width;
                    dgHoldingDetail.Columns[i].FillWeight = colItemInfo.width;
                    dgHoldingDetail.Columns[i].DefaultCellStyle.Format = colItemInfo.format;
                    if (colItemInfo.sortID == 1)
                    {
                        dgHoldingDetail.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
                    }
                    else
                    {
                        dgHoldingDetail.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    // The leading ';' lets the first item match, but every item, the last one
                    // included, must end with ';'. With "Qty;Price;" both columns show; with
                    // "Qty;Price" the Price column is hidden.
                    if ((";" + holdingDetailItemInfo.m_strItems).Contains(";" + dgHoldingDetail.Columns[i].Name + ";") == false)
                    {
                        dgHoldingDetail.Columns[i].Visible = false;
                    }
                }
            }

            // The detail grid path ends here and re-enables the controls that
            // QueryHoldingDetailInfoLoad disabled.
            EnableControls(true,"数据查询完毕");
        }
        #endregion
        #endregion

        #region 查询按钮事件
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        private void QueryF4()
        {
            // Re-filters the existing summary view without querying the server again. When no
            // commodity is chosen, rows whose CommodityID is "合计" are excluded.
            string firterString = " 1=1 ";
            string likeStr = " and CommodityID <> '合计' ";
            if (comboCommodityF4.SelectedIndex != 0)
            {
                likeStr = " and CommodityID = '" + comboCommodityF4.Text.Replace("'", "''") + "'";
            }
            firterString = firterString + likeStr;
            //成交属性
            if (comboTrancF4.SelectedIndex != 0)
            {
                firterString = firterString + " and TransactionsCode= '" + comboTrancF4.Text.Replace("'", "''") + "'";
            }
            // A null data source means the summary grid has not been filled yet, so there is
            // nothing to filter.
            DataView dv = (DataView)dgHoldingCollect.DataSource;
            if (dv == null)
            {
                return;
            }
            // The last row is deleted before a new total is added only when it is the previous total
            // (sorted last). With one row or none, nothing is deleted.
            if (dv.Count > 1 && dv[dv.Count - 1].Row["CommodityID"].ToString() == "合计")
            {
                // DataView.Delete throws unless AllowDelete is true. Deleting the old total
                // through the view removes it from the underlying table.
                dv.AllowDelete = true;
                dv.Delete(dv.Count - 1);
            }
            // Setting the new filter first means the rebuilt total sums only the rows that pass
            // it.
            dv.RowFilter = firterString;
            DataViewAddHoldingSum(dv);
            HjF5HoldingCollect(dgHoldingCollect);
        }

        /// <summary>
        /// 明细查询条件
        /// </summary>
        private void QueryDetailF4()
        {
            // Same filter as DgHoldDetailFill, but applied to the view the detail grid is already
            // bound to, with no new query.
            string firterString = " 1=1 ";
            //品种
            if (comboCommodityF4.SelectedIndex != 0)
            {
                firterString = firterString + " and CommodityID = '" + comboCommodityF4.Text.Replace("'", "''") + "'";
            }
            //成交属性
            if (comboTrancF4.SelectedIndex != 0)
            {
                firterString = firterString + " and TransactionsCode= '" + comboTrancF4.Text.Replace("'", "''") + "'";
            }
            //买卖方向
            if (comboB_SF5.SelectedIndex == 1)
            {
                firterString = firterString + " and B_S='" + Global.BuySellStrArr[1] + "' ";
            }
            else if (comboB_SF5.SelectedIndex == 2)
            {
                firterString = firterString + " and B_S='" + Global.BuySellStrArr[2] + "' ";
            }
            DataView dv = (DataView)dgHoldingDetail.DataSource;
            // Before the first detail fill the data source is null, and the change is ignored.
            if (dv != null)
            {
                // As in QueryF4, the earlier total row (sorted last) is removed before the new
                // filter is set, then the total is rebuilt from the filtered rows.
                if (dv.Count > 1 && dv[dv.Count - 1].Row["CommodityID"].ToString() == "合计")
                {
                    dv.AllowDelete = true;
                    dv.Delete(dv.Count - 1);
                }
                // The filter is applied before the total is rebuilt, so the total reflects only
                // the rows that remain.
                dv.RowFilter = firterString;
                DataViewAddDetailHoldingSum(dv);
            }
        }
        #endregion

        #region 指定品种改变
        /// <summary>
        /// 品种改变相应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboCommodityF4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-filters only when both flags are false. The radio buttons choose which grid's
            // filter is rebuilt, and the current values of the other combos are read as well.
            if (!LoadFlag && !QueryHoldingInfoFlag)
            {
                if (radioHdCollect.Checked)
                {
                    QueryF4();
                }
                else if (radioHdDetail.Checked)
                {
                    QueryDetailF4();
                }
            }
        }
        #endregion
    }
	#endregion
}
