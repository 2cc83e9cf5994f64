/*
 * Drives the holdings and trade panels of the main form: it switches between summary and detail
 * grids, filters the bound DataViews, appends a "合计" (total) row, colours rows, and turns grid
 * double-clicks into prefilled order fields. Trade data is fetched on a thread-pool thread and
 * handed back through Invoke to a fill method, which binds, filters and lays out dgTrade or
 * dgTradeSum. Totals rows get a larger AutoID than data rows, so any sort that starts with "AutoID
 * ASC" keeps them last; header-click sorts share and toggle m_order. LoadFlag and the query flags
 * stop handlers from reacting while data is loading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using TradeInterface.Zenvovel.DataVO;
using System.Xml.XPath;
using System.Data;
using TradeClientAppSell.Library;



namespace TradeClientAppSell
{
    public partial class MainForm : System.Windows.Forms.Form
    {

        #region 复选框查询
        /// <summary>
        /// Shared handler for the holding summary/detail choice; it does nothing while LoadFlag or
        /// QueryHoldingInfoFlag is set. The detail view runs the full QueryHoldingDetailInfoLoad
        /// only the first time (IsFTime) and refilters with QueryDetailF4 afterwards.
        /// </summary>
        private void DtatViewIsVisible_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!LoadFlag && !QueryHoldingInfoFlag)
            {
                if (radioHdCollect.Checked)
                {                 
                    // Index 0 is selected before QueryF4 runs, so the summary is requeried with
                    // the first commodity entry selected rather than whatever was chosen earlier.
                    comboCommodityF4.SelectedIndex = 0;
                    QueryF4();
                    this.dgHoldingCollect.Visible = true;
                    this.dgHoldingDetail.Visible = false;

                    // The comboB_SF5 filter has no role in the summary grid, so it and its label
                    // are hidden there.
                    this.labelB_SF5.Visible = false;
                    this.comboB_SF5.Visible = false;
                }
                else if (radioHdDetail.Checked)
                {
                    // IsFTime is cleared after the first detail load, so later switches to the
                    // detail view only refilter the data already loaded.
                    if (IsFTime)
                    {
                        QueryHoldingDetailInfoLoad();
                        IsFTime = false;
                    }
                    else
                    {
                        QueryDetailF4();
                    }

                    this.dgHoldingCollect.Visible = false;
                    this.dgHoldingDetail.Visible = true;
                }
            }
        }
        #region dgHoldingSum 汇总
        /// <summary>
        /// Rebuilds the totals row of the holding summary view. Any old "合计" row is deleted first;
        /// then, if at least two rows remain, GoodsQty, Margin, NewPriceLP and MarketValue are
        /// summed over the rows the filter lets through, and a new row holding the sums is appended
        /// and sorted last. Example: rows with GoodsQty 10 and 5 and Margin 100.5 and 50 give
        /// GoodsQty 15, Margin "150.50" and TransactionsCode "共2条".
        /// </summary>
        private void DataViewAddHoldingSum(DataView dataView)
        {
            // A committed totals row stays shown under any filter, and the removal below finds it.
            dataView.RowFilter = "(" + dataView.RowFilter + ") or CommodityID = '合计'";
            // Fast path for when the old totals row is the last visible row; otherwise every
            // visible row is checked for a "合计" CommodityID.
            if (dataView.Count > 1 && dataView[dataView.Count - 1].Row["CommodityID"].ToString() == "合计")
            {
                dataView.AllowDelete = true;
                dataView.Delete(dataView.Count - 1);
            }
            else
            {
                for (int i = 0; i < dataView.Count; i++)
                {
                    if (dataView[i].Row["CommodityID"].ToString() == "合计")
                    {
                        dataView.AllowDelete = true;
                        dataView.Delete(i);
                    }
                }
            }


            // With zero data rows, or just one, no totals row is added, because the total would
            // only repeat that row.
            if (dataView.Count > 1)
            {
                dataView.AllowNew = true;
                int GoodsQty = 0;
                double Margin = 0;
                double NewPriceLP = 0;
                double MarketValue = 0;
                // AutoID is created the first time a total is built; it exists only to keep the
                // totals row at the bottom when sorting.
                if (!dataView.Table.Columns.Contains("AutoID"))
                {
                    dataView.Table.Columns.Add(new DataColumn("AutoID", typeof(int)));
                }


                for (int i = 0; i < dataView.Count; i++)
                {
                    // Data rows get AutoID 1 and the totals row gets 100, so the "AutoID ASC"
                    // first key always places the totals row after the data rows.
                    dataView[i].Row["AutoID"] = 1;
                    // Each summed cell must hold a numeric string; an empty or non-numeric value
                    // makes Parse throw and the totals row is not added.
                    GoodsQty += int.Parse(dataView[i].Row["GoodsQty"].ToString());
                    Margin += Double.Parse(dataView[i].Row["Margin"].ToString());
                    NewPriceLP += Double.Parse(dataView[i].Row["NewPriceLP"].ToString());
                    MarketValue += Double.Parse(dataView[i].Row["MarketValue"].ToString());
                }

                DataRowView drv = dataView.AddNew();
                drv["CommodityID"] = "合计";
                // AddNew has already put the pending row into the view, so Count - 1 is the number
                // of data rows.
                drv["TransactionsCode"] = "共" + (dataView.Count - 1) + "条";
                drv["GoodsQty"] = GoodsQty;
                // Sums are stored as "n"-formatted strings, for example 1234.5 becomes "1,234.50"
                // in a culture that groups thousands with commas; HjF5HoldingCollect later parses
                // NewPriceLP back from this text.
                drv["Margin"] = Margin.ToString("n");
                drv["NewPriceLP"] = NewPriceLP.ToString("n");
                drv["MarketValue"] = MarketValue.ToString("n");
                drv["AutoID"] = 100;
                // The totals row is committed here and the grid rebound: when Mono's grid commits a
                // pending row itself, it keeps a second, blank row for it.
                drv.EndEdit();
                ((CurrencyManager)BindingContext[dataView]).Refresh();
                // AutoID is marked hidden at the table level; HjF5 separately hides the grid
                // column that the binding creates for it.
                dataView.Table.Columns["AutoID"].ColumnMapping = MappingType.Hidden;
                dataView.Sort = " AutoID ASC,  TransactionsCode ASC,  CommodityID ASC ";

                // Paints the new totals row at once, since it was added after the grid's last
                // binding pass.
                HjF5(dgHoldingCollect);
            }
        }
        #endregion

        #region dgHoldingDetail 汇总
        /// <summary>
        /// Same rebuild as DataViewAddHoldingSum, but for the holding detail view, summing
        /// GoodsQty, Cur_Open and Margin; it has the same rules about removing an old total,
        /// needing at least two rows, and AutoID 1/100 ordering.
        /// </summary>
        private void DataViewAddDetailHoldingSum(DataView dataView)
        {
            // The "or" clause lets an existing totals row pass whatever filter was set, so the
            // deletion below can find and remove it.
            dataView.RowFilter = "(" + dataView.RowFilter + ") or CommodityID = '合计'";

            if (dataView.Count > 1 && dataView[dataView.Count - 1].Row["CommodityID"].ToString() == "合计")
            {
                dataView.AllowDelete = true;
                dataView.Delete(dataView.Count - 1);
            }
            else
            {
                for (int i = 0; i < dataView.Count; i++)
                {
                    if (dataView[i].Row["CommodityID"].ToString() == "合计")
                    {
                        dataView.AllowDelete = true;
                        dataView.Delete(i);
                    }
                }
            }


            if (dataView.Count > 1)
            {
                dataView.AllowNew = true;
                int GoodsQty = 0;
                int Cur_Open = 0;
                double Margin = 0;
                if (!dataView.Table.Columns.Contains("AutoID"))
                {
                    dataView.Table.Columns.Add(new DataColumn("AutoID", typeof(int)));
                }

                for (int i = 0; i < dataView.Count; i++)
                {
                    dataView[i].Row["AutoID"] = 1;
                    GoodsQty += int.Parse(dataView[i].Row["GoodsQty"].ToString());
                    // Cur_Open must hold an integer string; the detail double-click handler also
                    // reads this column as the order quantity.
                    Cur_Open += int.Parse(dataView[i].Row["Cur_Open"].ToString());
                    Margin += Double.Parse(dataView[i].Row["Margin"].ToString());
                }

                DataRowView drv = dataView.AddNew();
                drv["CommodityID"] = "合计";
                // Counted after AddNew, so the pending totals row is left out: three data rows
                // give "共3条".
                drv["TransactionsCode"] = "共" + (dataView.Count - 1) + "条";
                drv["Cur_Open"] = Cur_Open;
                drv["GoodsQty"] = GoodsQty;
                drv["Margin"] = Margin.ToString("n");
                drv["AutoID"] = 100;
                drv.EndEdit();
                ((CurrencyManager)BindingContext[dataView]).Refresh();
                dataView.Table.Columns["AutoID"].ColumnMapping = MappingType.Hidden;
                dataView.Sort = " AutoID ASC,  TransactionsCode ASC,  CommodityID ASC ";
                // The detail grid gets its totals styling here, just as the summary grid does
                // after its own rebuild.
                HjF5(dgHoldingDetail);
            }
        }
        #endregion



        /// <summary>
        /// Shows a hint in displayInfo when a price/quantity cell of the summary grid is clicked.
        /// Columns are matched by position (2–3 for the bid hint, 4–5 for the offer hint), so
        /// reordering the grid's columns changes which hint appears; column 0 and the row header
        /// are skipped.
        /// </summary>
        private void dgHoldingCollect_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 0)
            {
                if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
                {
                    FillInfoText("双击可以市场最高买价产生该藏品的卖出信息", Global.RightColor, displayInfo);
                }
                else if (e.ColumnIndex == 4 || e.ColumnIndex == 5)
                {
                    FillInfoText("双击可以市场最低卖价产生该藏品的卖出信息", Global.RightColor, displayInfo);
                }
            }
        }
        /// <summary>
        /// Sets per-cell tooltips on the same column positions used by the click hints, so hovering
        /// and clicking show the matching side.
        /// </summary>
        private void dgHoldingCollect_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3)
            {
                DataGridViewCell temp = dgHoldingCollect.Rows[e.RowIndex].Cells[e.ColumnIndex];
                temp.ToolTipText = "双击以市场最高买价产生该藏品的卖出委托";
            }
            else if (e.ColumnIndex == 4 || e.ColumnIndex == 5)
            {
                DataGridViewCell temp = dgHoldingCollect.Rows[e.RowIndex].Cells[e.ColumnIndex];
                temp.ToolTipText = "双击以市场最低卖价产生藏品的卖出委托";
            }
        }
        /// <summary>
        /// In the detail grid the tooltip for columns 3–4 depends on the row's B_S text: "买入"
        /// (bought) rows get the bid hint and "卖出" (sold) rows the offer hint; other values get no
        /// tooltip.
        /// </summary>
        private void dgHoldingDetail_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                DataGridViewCell temp = dgHoldingDetail.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (dgHoldingDetail.Rows[e.RowIndex].Cells["B_S"].Value.ToString() == "买入")
                {
                    temp.ToolTipText = "双击以市场最高买价产生该藏品的卖出委托";
                }
                else if (dgHoldingDetail.Rows[e.RowIndex].Cells["B_S"].Value.ToString() == "卖出")
                {
                    temp.ToolTipText = "双击以市场最低卖价产生该藏品的卖出委托";
                }
            }
        }
        /// <summary>
        /// RowIndex is checked so that clicks on the header row, which has no B_S cell, are
        /// ignored.
        /// </summary>
        private void dgHoldingDetail_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
                {
                    if (dgHoldingDetail.Rows[e.RowIndex].Cells["B_S"].Value.ToString() == "买入")
                    {
                        FillInfoText("双击可以市场最高买价产生该藏品的卖出信息", Global.RightColor, displayInfo);
                    }
                    else if (dgHoldingDetail.Rows[e.RowIndex].Cells["B_S"].Value.ToString() == "卖出")
                    {
                        FillInfoText("双击可以市场最低卖价产生该藏品的卖出信息", Global.RightColor, displayInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Turns a double-click on a summary row into a prefilled order. setValue first selects the
        /// row's market and commodity in the order combos; the quote is then fetched for marketID
        /// and currentCommodity. Buy-side columns check radioS and take the market Bid and the
        /// BuyVHolding quantity; sell-side columns check radioB and take the Offer and
        /// SellVHolding. Other columns only select the commodity. If setValue fails, including a
        /// double-click on the header row, the "commodity not in dropdown" error is shown.
        /// </summary>
        private void dgHoldingCollect_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (setValue(dgHoldingCollect, e))
            {
                CommData commodityInfo = dataProcess.QueryGNCommodityInfo(marketID, currentCommodity);
                if (e.ColumnIndex == dgHoldingCollect.Columns["BuyHolding"].Index
                    || e.ColumnIndex == dgHoldingCollect.Columns["BuyVHolding"].Index
                    || e.ColumnIndex == dgHoldingCollect.Columns["BuyAvg"].Index
                    )
                {
                    // Columns are found by name here rather than by position, so this mapping
                    // keeps working after the columns are reordered.
                    this.radioS.Checked = true;
                    this.radioL.Checked = true;
                    this.numericPrice.Value = ToDecimal(commodityInfo.Bid.ToString());
                    this.numericQty.Value = ToDecimal(dgHoldingCollect["BuyVHolding", e.RowIndex].Value.ToString());

                }
                else if (e.ColumnIndex == dgHoldingCollect.Columns["SellHolding"].Index
                    || e.ColumnIndex == dgHoldingCollect.Columns["SellAvg"].Index
                    || e.ColumnIndex == dgHoldingCollect.Columns["SellVHolding"].Index
                    )
                {
                    this.radioB.Checked = true;
                    this.radioL.Checked = true;
                    this.numericPrice.Value = ToDecimal(commodityInfo.Offer.ToString());
                    this.numericQty.Value = ToDecimal(dgHoldingCollect["SellVHolding", e.RowIndex].Value.ToString());
                }
            }
            else
            {
                FillInfoText("藏品下拉框中不存在该藏品，请在设置中添加！", Global.ErrorColor, displayInfo);
            }
        }
        /// <summary>
        /// Detail-row version of the double-click: the order side is the opposite of the row's B_S
        /// ("买入" checks radioS, "卖出" checks radioB), the quantity comes from Cur_Open, and the
        /// row's Price is copied only while the limit-price label and field are visible.
        /// </summary>
        private void dgHoldingDetail_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (setValue(dgHoldingDetail, e))
            {
                dataProcess.QueryGNCommodityInfo(marketID, currentCommodity);
                if (e.ColumnIndex == dgHoldingDetail.Columns["Price"].Index
                    || e.ColumnIndex == dgHoldingDetail.Columns["B_S"].Index
                    )
                {
                    if (dgHoldingDetail["B_S", e.RowIndex].Value.Equals("买入"))
                    {
                        this.radioS.Checked = true;
                    }
                    else if (dgHoldingDetail["B_S", e.RowIndex].Value.Equals("卖出"))
                    {
                        this.radioB.Checked = true;
                    }
                    this.radioL.Checked = true;
                    if (labelLPrice.Visible && numericLPrice.Visible)
                    {
                        // The Price cell must parse as a decimal; an empty cell makes
                        // decimal.Parse throw.
                        this.numericLPrice.Value = decimal.Parse(dgHoldingDetail["Price", e.RowIndex].Value.ToString());
                    }
                    this.numericQty.Value = ToDecimal(dgHoldingDetail["Cur_Open", e.RowIndex].Value.ToString());
                }
            }
            else
            {
                FillInfoText("藏品下拉框中不存在该藏品，请在设置中添加！", Global.ErrorColor, displayInfo);
            }
        }

        /// <summary>
        /// Selects in the order combos the market and commodity shown in a grid row and returns
        /// true only if a matching commodity entry was found. Header rows (RowIndex -1) return
        /// false at once. The market is matched against each AddValue.Value only when
        /// Global.MarketHT holds more than one market; commodities are matched on the ID that
        /// GetCommodityID extracts from each combo item's text. The first match wins in both
        /// searches.
        /// </summary>
        private bool setValue(DataGridView dg, DataGridViewCellEventArgs e)
        {
            bool indextFlag = false;
            if (e.RowIndex != -1)
            {

                // A totals row only clears the info line; the search below still runs and returns
                // false unless some combo item's ID happens to equal "合计".
                if (dg.Rows[e.RowIndex].Cells[0].Value.ToString().Trim() == "合计")
                {
                    FillInfoText("", Global.RightColor, displayInfo);
                }
                // With a single market there is nothing to switch, so only the commodity combo is
                // searched.
                if (Global.MarketHT.Count > 1)
                {
                    for (int i = 0; i < this.comboMarKet.Items.Count; i++)
                    {
                        AddValue addValue = (AddValue)this.comboMarKet.Items[i];
                        if (dg["Market", e.RowIndex].Value.ToString().Trim().Equals(addValue.Value))
                        {

                            this.comboMarKet.SelectedIndex = i;
                            break;
                        }
                    }

                    for (int i = 0; i < this.comboCommodity.Items.Count; i++)
                    {
                        if (dg["CommodityID", e.RowIndex].Value.ToString().Trim().Equals(GetCommodityID(this.comboCommodity.Items[i].ToString())))
                        {
                            this.comboCommodity.SelectedIndex = i;
                            indextFlag = true;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < this.comboCommodity.Items.Count; i++)
                    {

                        string commodityID = this.GetCommodityID(this.comboCommodity.Items[i].ToString().Trim());

                        if (dg["CommodityID", e.RowIndex].Value.ToString().Trim().Equals(commodityID))
                        {
                            this.comboCommodity.SelectedIndex = i;
                            indextFlag = true;
                            break;
                        }
                    }
                }
            }


            return indextFlag;
        }

        /// <summary>
        /// Row styles are applied to the grid's row objects, which a rebinding rebuilds, so the
        /// pink totals row and the red/blue text are reapplied each time binding completes.
        /// </summary>
        private void dgHoldingCollect_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            HjF5(dgHoldingCollect);
            HjF5HoldingCollect(dgHoldingCollect);
        }

        private void dgHoldingDetail_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            HjF5(dgHoldingDetail);
        }

        private void HjF5HoldingCollect(DataGridView dg)
        {
            if (dg.RowCount > 0)
            {
                for (int i = 0; i < dg.Rows.Count; i++)
                {
                    string tempStr = dg.Rows[i].Cells[0].Value.ToString().Trim();
                    if (tempStr == "合计")
                    {
                        double Loss = Convert.ToDouble(dg.Rows[i].Cells["NewPriceLP"].Value.ToString());
                        if (Loss >= 0)
                        {
                            dg.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                        }
                        else
                        {
                            dg.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                        }
                    }
                    else
                    {
                        double Loss = Global.PercentToDouble(dg.Rows[i].Cells["LPRatio"].Value.ToString());
                        if (Loss >= 0)
                        {
                            dg.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                        }
                        else
                        {
                            dg.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Marks the totals row light pink and read-only, then hides the AutoID column. If the
        /// totals row is last, only that row is touched; otherwise every row is scanned, "合计" rows
        /// are painted pink and all others reset to white, which also clears pink left on a row
        /// after a sort.
        /// </summary>
        private void HjF5(DataGridView dg)
        {
            // RowCount > 1 matches the rule that a totals row is added only alongside at least two
            // data rows.
            if (dg.RowCount > 1 && dg.Rows[dg.RowCount - 1].Cells[0].Value.ToString().Trim() == "合计")
            {
                dg.Rows[dg.RowCount - 1].DefaultCellStyle.BackColor = Color.LightPink;
                dg.Rows[dg.RowCount - 1].ReadOnly = true;
            }
            else
            {
                for (int i = 0; i < dg.RowCount; i++)
                {
                    string tempStr = dg.Rows[i].Cells[0].Value.ToString().Trim();

                    if (tempStr == "合计")
                    {
                        dg.Rows[i].DefaultCellStyle.BackColor = Color.LightPink;
                        dg.Rows[i].ReadOnly = true;
                    }
                    else
                    {
                        dg.Rows[i].DefaultCellStyle.BackColor = Color.White;
                    }
                }
            }

            // Columns["AutoID"] is null until a totals row has created the column, and the
            // exception that follows is deliberately ignored.
            try
            {
                dg.Columns["AutoID"].Visible = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 持仓统计列排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgHoldingCollect_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // Sorting reorders the rows, so both the totals styling and the gain/loss colours are
            // applied again right after.
            this.columnHeaderClickSort(dgHoldingCollect, e);
            HjF5(dgHoldingCollect);
            HjF5HoldingCollect(dgHoldingCollect);
        }

        /// <summary>
        /// 持仓明细列排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgHoldingDetail_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            this.columnHeaderClickSort(dgHoldingDetail, e);
        }

        /// <summary>
        /// 列点击排序
        /// </summary>
        /// <param name="dg"></param>
        /// <param name="e"></param>
        private void columnHeaderClickSort(DataGridView dg, DataGridViewCellMouseEventArgs e)
        {
            // The holding grids must be bound directly to a DataView, or this cast throws. The
            // sort tries "AutoID ASC" first so the totals row stays at the bottom; if the table
            // has no AutoID column, setting Sort throws and the plain column sort is used. The
            // finally block toggles m_order on every click, and the same field serves all grids,
            // so a click on one grid flips the next direction on any other. Example: m_order " ASC
            // " on GoodsQty gives " AutoID ASC, GoodsQty ASC " and m_order becomes " Desc ".
            DataView dataView = (DataView)dg.DataSource;
            try
            {

                try
                {
                    dataView.Sort = " AutoID ASC, " + dg.Columns[e.ColumnIndex].Name.ToString() + m_order;
                }
                catch (Exception)
                {
                    dataView.Sort = " " + dg.Columns[e.ColumnIndex].Name.ToString() + m_order;
                }

            }

            finally
            {
                if (m_order == " ASC ") m_order = " Desc ";
                else m_order = " ASC ";
            }
        } 
        #endregion


        #region TradeQuery
        /// <summary>
        /// Sets isFTradeSum so the next switch between trade detail and summary fetches fresh data
        /// once, then shows the grid chosen by the radio buttons and starts its query.
        /// </summary>
        private void QueryTradeInfoLoad()
        {
            isFTradeSum = true;
            if (radioTradeDetail.Checked)
            {
                dgTrade.Visible = true;
                dgTradeSum.Visible = false;
                this.labelB_S.Visible = true;
                this.comboB_S.Visible = true;

                TradeQueryThread();
            }
            else if (radioTradeSum.Checked)
            {
                dgTrade.Visible = false;
                dgTradeSum.Visible = true;
                this.labelB_S.Visible = false;
                this.comboB_S.Visible = false;

                TradeSumQueryThread();
            }
        }

        #region 查询线程

        /// <summary>
        /// Prepares the trade query for the current user, binds DgTradeFill as the UI callback,
        /// disables the controls with a "querying" status and queues QueryTradeInfo on the thread
        /// pool. The controls are enabled again only at the end of DgTradeFill.
        /// </summary>
        private void TradeQueryThread()
        {
            TradeQueryRequestVO tradeQueryRequestVO = new TradeQueryRequestVO();
            tradeQueryRequestVO.UserID = Global.UserID;

            dgTradeFill = new DateSetCallback(DgTradeFill);

            EnableControls(false, "数据查询中");
            WaitCallback callback = new WaitCallback(QueryTradeInfo);
            ThreadPool.QueueUserWorkItem(callback, tradeQueryRequestVO);
        }
        /// <summary>
        /// Summary counterpart of TradeQueryThread; DgTradeSumFill re-enables the controls when it
        /// finishes.
        /// </summary>
        private void TradeSumQueryThread()
        {
            TradeSumQueryRequestVO tradeSumQueryRequestVO = new TradeSumQueryRequestVO();
            tradeSumQueryRequestVO.UserID = Global.UserID;
            dgTradeSumFill = new DateSetCallback(DgTradeSumFill);

            EnableControls(false, "数据查询中");
            WaitCallback callback = new WaitCallback(QueryTradeSumInfo);
            ThreadPool.QueueUserWorkItem(callback, tradeSumQueryRequestVO);

        }
        #endregion

        #region 实现查询方法
        /// <summary>
        /// Runs on a pool thread. refreshTradeFlag lets only one trade query run at a time: a
        /// request queued while another is running returns here at once, and the running query's
        /// fill re-enables the controls.
        /// </summary>
        private void QueryTradeInfo(object _tradeQueryRequestVO)
        {
            if (!refreshTradeFlag)
            {
                return;
            }
            refreshTradeFlag = false;

            TradeQueryRequestVO tradeQueryRequestVO = (TradeQueryRequestVO)_tradeQueryRequestVO;
            DataSet tradeDataSet = dataProcess.QueryTradeInfo(tradeQueryRequestVO);

            HandleCreated();
            // Invoke runs DgTradeFill on the UI thread and blocks this pool thread until it
            // returns, so the flag is released only after the grid is bound.
            this.Invoke(dgTradeFill, tradeDataSet);

            refreshTradeFlag = true;
        }
        /// <summary>
        /// Same single-query guard as QueryTradeInfo, using refreshTradeSumFlag for the trade
        /// summary query.
        /// </summary>
        private void QueryTradeSumInfo(object _TradeQuerySumRequestVO)
        {
            if (!refreshTradeSumFlag)
            {
                return;
            }
            refreshTradeSumFlag = false;

            TradeSumQueryRequestVO tradeSumQueryRequestVO = (TradeSumQueryRequestVO)_TradeQuerySumRequestVO;
            DataSet tradeSumDataSet = dataProcess.QuerySumTradeInfo(tradeSumQueryRequestVO);

            HandleCreated();
            this.Invoke(dgTradeSumFill, tradeSumDataSet);

            refreshTradeSumFlag = true;
        }
        #endregion

        #region 委托查询--数据绑定
        /// <summary>
        /// Binds the freshly queried trade table to dgTrade. The filter starts as " 1=1 " so each
        /// condition can be added with " and"; quotes in combo text are doubled for the expression,
        /// so A'B becomes CommodityID = 'A''B'. Buy/sell and the settle basis map to entries 1 and
        /// 2 of the Global string arrays. A null DataSet binds nothing but still re-enables the
        /// controls.
        /// </summary>
        private void DgTradeFill(DataSet tradeDataSet)
        {
            if (tradeDataSet != null)
            {
                DataView dataView = tradeDataSet.Tables["Trade"].DefaultView;

                string strFilter = " 1=1 ";
                if (comboCommodityF3.SelectedIndex != 0)
                {
                    strFilter = strFilter + " and CommodityID = '" + comboCommodityF3.Text.Replace("'", "''") + "' ";
                }
                if (comboTrancF3.SelectedIndex != 0)
                {
                    strFilter = strFilter + " and TransactionsCode= '" + comboTrancF3.Text.Replace("'", "''") + "' ";
                }
                if (comboB_S.SelectedIndex == 1)
                {
                    strFilter = strFilter + " and B_S='" + Global.BuySellStrArr[1] + "' ";
                }
                else if (comboB_S.SelectedIndex == 2)
                {
                    strFilter = strFilter + " and B_S='" + Global.BuySellStrArr[2] + "' ";
                }
                if (radioOF3.Checked)
                {
                    strFilter = strFilter + " and O_L='" + Global.SettleBasisStrArr[1] + "' ";
                }
                else if (radioLF3.Checked)
                {
                    strFilter = strFilter + " and O_L='" + Global.SettleBasisStrArr[2] + "' ";
                }

                dataView.RowFilter = strFilter;
                // dataView here is the table's DefaultView, so the totals row is built on the same
                // view the grid shows once it is bound to the table.
                DataViewAddSum(dataView.Table.DefaultView);
                // Any Certificate button column is removed after binding and added again at the
                // end, so it always sits last, after the columns configured below.
                this.dgTrade.DataSource = dataView.Table;
                if (this.dgTrade.Columns.Contains("Certificate"))
                {
                    this.dgTrade.Columns.Remove("Certificate");
                }
                // The view is ordered by TradeNo descending, and the grid is then sorted
                // descending on its first column as well.
                dataView.Table.DefaultView.Sort = " TradeNo desc ";
                this.dgTrade.Sort(this.dgTrade.Columns[0], System.ComponentModel.ListSortDirection.Descending);

                // Applies the column settings from tradeItemInfo: header text, width, format and
                // sort mode. A column is hidden unless its name appears in the ";"-separated
                // m_strItems. Example: m_strItems "TradeNo;Qty;" becomes ";TradeNo;Qty;", which
                // contains ";Qty;" but not ";Comm;", so Comm is hidden. Columns with no entry keep
                // their defaults.
                for (int i = 0; i < dgTrade.Columns.Count; i++)
                {
                    ColItemInfo colItemInfo = (ColItemInfo)tradeItemInfo.m_htItemInfo[dgTrade.Columns[i].Name];
                    if (colItemInfo != null)
                    {
                        dgTrade.Columns[i].HeaderText = colItemInfo.name;
                        dgTrade.Columns[i].MinimumWidth = colItemInfo.width;
                        dgTrade.Columns[i].FillWeight = colItemInfo.width;
                        dgTrade.Columns[i].DefaultCellStyle.Format = colItemInfo.format;
                        if (colItemInfo.sortID == 1)
                        {
                            dgTrade.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
                        }
                        else
                        {
                            dgTrade.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                        }
                        if (!(";" + tradeItemInfo.m_strItems).Contains(";" + dgTrade.Columns[i].Name + ";"))
                        {
                            dgTrade.Columns[i].Visible = false;
                        }
                    }
                }
                if (!this.dgTrade.Columns.Contains("Certificate"))
                {
                    DataGridViewButtonColumn ButtonColumn = new DataGridViewButtonColumn();
                    ButtonColumn.Name = "Certificate";
                    ButtonColumn.HeaderText = "信息";
                    ButtonColumn.Text = "详细信息";
                    ButtonColumn.UseColumnTextForButtonValue = true;
                    ButtonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
                    ButtonColumn.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
                    ButtonColumn.CellTemplate.Style.BackColor = Color.White;
                    ButtonColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
                    this.dgTrade.Columns.Add(ButtonColumn);
                }

                this.dgTrade.RowTemplate.Height = 23;
                if (dgTrade.Rows.Count > 1)
                {
                    // The last grid row, where the totals row is expected to sit, gets an empty
                    // text cell in place of the "详细信息" button, so no details button is offered for
                    // it.
                    dgTrade["Certificate", dgTrade.Rows.Count - 1] = new DataGridViewTextBoxCell();
                    dgTrade["Certificate", dgTrade.Rows.Count - 1].Value = null;
                }
            }

            EnableControls(true, "数据查询完毕");

        }
        /// <summary>
        /// Binds the trade summary table with only the commodity filter, sorted by CommodityID
        /// descending; no totals row is added here. Columns are configured from tradeSumItemInfo
        /// under the same visibility rule as in DgTradeFill.
        /// </summary>
        private void DgTradeSumFill(DataSet tradeSumDataSet)
        {
            if (tradeSumDataSet != null)
            {
                DataView dataView = tradeSumDataSet.Tables["TradeSum"].DefaultView;
                string strFilter = " 1=1 ";
                if (comboCommodityF3.SelectedIndex != 0)
                {
                    strFilter = strFilter + " and CommodityID = '" + comboCommodityF3.Text.Replace("'", "''") + "' ";
                }

                dataView.RowFilter = strFilter;
                dataView.Table.DefaultView.Sort = " CommodityID desc ";
                this.dgTradeSum.DataSource = dataView.Table;

                for (int i = 0; i < dgTradeSum.Columns.Count; i++)
                {
                    ColItemInfo colItemInfo = (ColItemInfo)tradeSumItemInfo.m_htItemInfo[dgTradeSum.Columns[i].Name];
                    if (colItemInfo != null)
                    {
                        dgTradeSum.Columns[i].HeaderText = colItemInfo.name;
                        dgTradeSum.Columns[i].MinimumWidth = colItemInfo.width;
                        dgTradeSum.Columns[i].FillWeight = colItemInfo.width;
                        dgTradeSum.Columns[i].DefaultCellStyle.Format = colItemInfo.format;

                        if (colItemInfo.sortID == 1)
                        {
                            dgTradeSum.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
                        }
                        else
                        {
                            dgTradeSum.Columns[i].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
                        }
                        if (!(";" + tradeSumItemInfo.m_strItems).Contains(";" + dgTradeSum.Columns[i].Name + ";"))
                        {
                            dgTradeSum.Columns[i].Visible = false;
                        }
                    }
                }

            }

            EnableControls(true, "数据查询完毕");
        }
        #endregion

        #region 委托信息--查询
        /// <summary>
        /// Refilters the trade table already bound to dgTrade without querying again, and returns
        /// if nothing is bound yet. When no code or side is chosen, TransactionsCode&lt;&gt;'' and
        /// B_S&lt;&gt;'' are added instead, which drop rows with empty values in those columns. The
        /// "or Time = '合计'" clause added by DataViewAddSum keeps the totals row visible despite
        /// these conditions.
        /// </summary>
        private void QueryF3()
        {
            DataTable datatable = (DataTable)this.dgTrade.DataSource;
            DataView dataView = datatable?.DefaultView;

            if (dataView == null) return;

            string strFilter = " 1=1 ";
            if (comboCommodityF3.SelectedIndex != 0)
            {
                strFilter = strFilter + " and CommodityID = '" + comboCommodityF3.Text.Replace("'", "''") + "' ";
            }
            string strTranc = " and TransactionsCode<>'' ";
            string strB_S = "and B_S<>''";
            if (comboTrancF3.SelectedIndex != 0)
            {
                strTranc = " and TransactionsCode= '" + comboTrancF3.Text.Replace("'", "''") + "' ";
                strFilter += strTranc;
            }
            else
            {
                strFilter += strTranc;
            }
            if (comboB_S.SelectedIndex == 1)
            {
                strFilter = strFilter + " and B_S='" + Global.BuySellStrArr[1] + "' ";
            }
            else if (comboB_S.SelectedIndex == 2)
            {
                strFilter = strFilter + " and B_S='" + Global.BuySellStrArr[2] + "' ";
            }
            else
            {
                strFilter += strB_S;
            }
            if (radioOF3.Checked)
            {
                strFilter = strFilter + " and O_L='" + Global.SettleBasisStrArr[1] + "' ";
            }
            else if (radioLF3.Checked)
            {
                strFilter = strFilter + " and O_L='" + Global.SettleBasisStrArr[2] + "' ";
            }

            dataView.RowFilter = strFilter;
            DataViewAddSum(dataView);

            // Refiltering and re-adding the totals row rebuild the grid rows, so the last row's
            // button cell is replaced again.
            if (dgTrade.Rows.Count > 1)
            {
                dgTrade["Certificate", dgTrade.Rows.Count - 1] = new DataGridViewTextBoxCell();
                dgTrade["Certificate", dgTrade.Rows.Count - 1].Value = null;
            }

        }

        /// <summary>
        /// Refilters the bound trade summary table by commodity only; it returns if the grid has no
        /// data yet.
        /// </summary>
        private void QuerySumF3()
        {
            DataTable datatable = (DataTable)this.dgTradeSum.DataSource;
            DataView dataView = datatable?.DefaultView;
            if (dataView == null) return;
            string strFilter = " 1=1 ";
            if (comboCommodityF3.SelectedIndex != 0)
            {
                strFilter = strFilter + " and CommodityID = '" + comboCommodityF3.Text.Replace("'", "''") + "' ";
            }
            dataView.RowFilter = strFilter;
        }

        #region 品种下拉框切换事件
        /// <summary>
        /// Also handles the radio buttons' CheckedChanged. Switching radios raises the event on
        /// both the button being checked and the one being unchecked, and the unchecked one is
        /// ignored, so each switch refilters once. Nothing runs during LoadFlag or
        /// QueryTradeInfoFlag.
        /// </summary>
        private void comboCommodityF3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (sender != null && sender is RadioButton)
            {
                RadioButton rdbt = (RadioButton)sender;
                if (!rdbt.Checked)
                {
                    return;
                }
            }

            if (this.radioTradeDetail.Checked)
            {
                if (!LoadFlag && !QueryTradeInfoFlag)
                {
                    QueryF3();
                }
            }
            else if (this.radioTradeSum.Checked)
            {
                if (!LoadFlag && !QueryTradeInfoFlag)
                {
                    QuerySumF3();
                }
            }
        }

        #endregion
        #endregion

        #region 委托信息--汇总
        /// <summary>
        /// Trade version of the totals rebuild, keyed on the Time column rather than CommodityID.
        /// It sums Qty, Liqpl and Comm over the filtered rows and gives the totals row AutoID
        /// 1000000; data rows' AutoID is not set here. The Refresh goes through BindingContext for
        /// the table because dgTrade is bound to the table, not the view.
        /// </summary>
        private void DataViewAddSum(DataView dataView)
        {
            dataView.RowFilter = "(" + dataView.RowFilter + ") or Time = '合计'";
            if (dataView.Count > 1 && dataView[dataView.Count - 1].Row["Time"].ToString() == "合计")
            {
                dataView.AllowDelete = true;
                dataView.Delete(dataView.Count - 1);
            }
            else
            {
                for (int i = 0; i < dataView.Count; i++)
                {
                    if (dataView[i].Row["Time"].ToString() == "合计")
                    {
                        dataView.AllowDelete = true;
                        dataView.Delete(i);
                    }
                }
            }

            if (dataView.Count > 1)
            {
                dataView.AllowNew = true;
                int Qty = 0;
                double Liqpl = 0;
                double Comm = 0;
                if (!dataView.Table.Columns.Contains("AutoID"))
                {
                    dataView.Table.Columns.Add(new DataColumn("AutoID", typeof(int)));
                }
                for (int i = 0; i < dataView.Count; i++)
                {
                    // Qty is cast directly, so each Qty cell must hold a boxed int; DBNull or
                    // another numeric type throws InvalidCastException.
                    Qty += (int)dataView[i].Row["Qty"];
                    Liqpl += Double.Parse(dataView[i].Row["Liqpl"].ToString());
                    Comm += Double.Parse(dataView[i].Row["Comm"].ToString());
                }


                DataRowView drv = dataView.AddNew();
                drv["Time"] = "合计";
                drv["TransactionsCode"] = "共" + (dataView.Count - 1) + "条";
                drv["Qty"] = Qty;
                drv["Liqpl"] = Liqpl.ToString("n");
                drv["Comm"] = Comm.ToString("n");
                // This large AutoID keeps the totals row after the data rows when a header click
                // sorts with "AutoID ASC" first.
                drv["AutoID"] = 1000000;
                drv.EndEdit();
                ((CurrencyManager)BindingContext[dataView.Table]).Refresh();

                dataView.Table.Columns["AutoID"].ColumnMapping = MappingType.Hidden;
                HjF4();
            }
        }
        #endregion

        #region 委托--排序
        private void dgTrade_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            HjF4();
        }

        /// <summary>
        /// Paints the dgTrade totals row pink and read-only, but only when it is the last row; it
        /// looks at the second cell because the trade totals row carries its "合计" marker in Time,
        /// not in the first column. The hidden AutoID column is dropped from view as in HjF5.
        /// </summary>
        private void HjF4()
        {
            if (dgTrade.RowCount > 1 && dgTrade.Rows[dgTrade.RowCount - 1].Cells[1].Value.ToString().Trim() == "合计")
            {
                dgTrade.Rows[dgTrade.RowCount - 1].DefaultCellStyle.BackColor = Color.LightPink;
                dgTrade.Rows[dgTrade.RowCount - 1].ReadOnly = true;
            }

            try
            {
                dgTrade.Columns["AutoID"].Visible = false;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 列排序事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgTrade_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            // dgTrade is bound to a DataTable, so the sort is applied to its DefaultView. A click
            // on the Certificate button column neither sorts nor toggles m_order. The last-row
            // button cell is always replaced afterwards, because a sort rebuilds the rows.
            DataTable dataTable = (DataTable)dgTrade.DataSource;
            DataView dataView = dataTable.DefaultView;

            if (dgTrade.Columns[e.ColumnIndex].Name.ToString() != "Certificate")
            {
                try
                {

                    try
                    {
                        dataView.Sort = " AutoID ASC, " + dgTrade.Columns[e.ColumnIndex].Name.ToString() + m_order;
                    }
                    catch (Exception)
                    {
                        dataView.Sort = " " + dgTrade.Columns[e.ColumnIndex].Name.ToString() + m_order;
                    }

                }
                finally
                {
                    if (m_order == " ASC ") m_order = " Desc ";
                    else m_order = " ASC ";
                }
            }
            if (dgTrade.Rows.Count > 1)
            {
                dgTrade["Certificate", dgTrade.Rows.Count - 1] = new DataGridViewTextBoxCell();
                dgTrade["Certificate", dgTrade.Rows.Count - 1].Value = null;
            }
        }
        #endregion

        #region 复选框查询条件
        /// <summary>
        /// The first switch after QueryTradeInfoLoad runs a full threaded query for the newly
        /// chosen view, since only the other view's data was fetched; later switches just refilter.
        /// Example: a load in detail mode sets isFTradeSum; switching to summary runs
        /// TradeSumQueryThread and clears the flag; switching back to detail only calls QueryF3 on
        /// the table already bound.
        /// </summary>
        private void radioTradeDetail_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!LoadFlag && !QueryTradeInfoFlag)
            {

                if (this.radioTradeDetail.Checked)
                {
                    if (isFTradeSum)
                    {
                        TradeQueryThread();
                        isFTradeSum = false;
                    }
                    else
                    {
                        QueryF3();
                    }
                    this.dgTrade.Visible = true;
                    this.dgTradeSum.Visible = false;
                    this.labelB_S.Visible = true;
                    this.comboB_S.Visible = true;
                }
                else if (this.radioTradeSum.Checked)
                {
                    if (isFTradeSum)
                    {
                        TradeSumQueryThread();
                        isFTradeSum = false;
                    }
                    else
                    {
                        QuerySumF3();
                    }
                    this.dgTrade.Visible = false;
                    this.dgTradeSum.Visible = true;
                    this.labelB_S.Visible = false;
                    this.comboB_S.Visible = false;
                }
            }
        }


        #endregion
        #endregion

    }


}
