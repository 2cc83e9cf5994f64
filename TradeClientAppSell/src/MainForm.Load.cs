/*
 * Builds the main trading window at load time and drives the order panel's commodity quote area.
 * MainForm_Load reads the firm's trading codes and markets from the trading library and fills the
 * filter combos with them. It then sizes and lays out the form and selects a commodity, which
 * starts a background quote query, and finally queries the first tab. Server queries run on the
 * thread pool and return to the UI thread through Invoke and callbacks held in fields. A quote
 * reply is dropped if the market or commodity has changed since the query began. The boolean flags
 * record which tabs must query again on their next visit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using TradeClientAppSell.Library;
using TradeClientAppSell.Service;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region 成员变量

        /// <summary>
        /// Shared query helper; its ht_CommodityInfo table, filled by QueryCommodityInfo("", "")
        /// during load, backs the commodity filters and CheckCommodity.
        /// </summary>
        private DataProcess dataProcess = new DataProcess();
        private ControlLayout controlLayout = new ControlLayout();
        //当前市场、当前藏品、预埋单查询的市场
        private string marketID = string.Empty;
        /// <summary>
        /// Code part of the commodity combo text, set before each quote query so QueryGNCommodity
        /// can recognise a reply that is out of date.
        /// </summary>
        private string currentCommodity = string.Empty;
        /// <summary>
        /// Market used by the pre-order view; set to marketID at load and again in DelegateRefresh.
        /// </summary>
        private string queryMarketID = string.Empty;
        //界面加载中
        private bool LoadFlag = true;
        //各选项卡是否需要重新查询
        private bool DelegateFlag = true;
        /// <summary>
        /// Like DelegateFlag, each flag starts true so a tab queries on its first visit.
        /// tradeTime_Refresh sets the first five back to true after a withdraw or a new trade.
        /// </summary>
        private bool QueryOrderInfoFlag = true;
        private bool QueryTradeInfoFlag = true;
        private bool QueryHoldingInfoFlag = true;
        private bool QueryFundsInfoFlag = true;
        private bool PreDelegateFlag = true;
        private bool InvestorFlag = true;
        private bool isFTradeSum = true;
        //成交查询线程空闲
        private bool refreshTradeFlag = true;
        private bool refreshTradeSumFlag = true;
        //列头排序方向
        private string m_order = " ASC ";
        private bool displayInfo = true;
        private string messageInfomation = string.Empty;
        private int decimals = 2;
        private decimal screenWidthFl = 1;
        //下单时间限制
        private DateTime orderDateTime = DateTime.Now;
        private bool isFirstClick = true;
        private DateTime preOrderDateTime = DateTime.Now;
        private bool isFirstClickPre = true;
        //预埋单一次最多提交的笔数、提交中的预埋单编号
        private int preOrderCount = 10;
        private List<string> idColumns = new List<string>();

        #endregion

        public MainForm()
        {
            InitializeComponent();
        }

        #region 加载

        /// <summary>
        /// Order matters: the column definitions and cached data must exist before any grid binds,
        /// the combos must be filled while LoadFlag is still true, and the first tab is queried
        /// last.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            XmlPreDelegate = new XmlDataSet("PreDelegate.xml");
            XmlCommodity = new XmlDataSet("Commodity.xml");
            XmlTransactions = new XmlDataSet("Transactions.xml");
            // Only the pre-order set is read here; the commodity and transaction sets are only
            // constructed. CloseMainForm calls writeXsd before closing.
            dsPreDelegate = XmlPreDelegate.GetDataSetByXml();

            // Column definitions read by SetColumns; they must exist before DelegateLoad or any
            // pre-order binding runs.
            orderItemInfo = new OrderItemInfo();
            tradeOrderItemInfo = new TradeOrderItemInfo();
            allOrderItemInfo = new AllOrderItemInfo();
            tradeItemInfo = new TradeItemInfo();
            tradeSumItemInfo = new TradeSumItemInfo();
            holdingItemInfo = new HoldingItemInfo();
            holdingDetailItemInfo = new HoldingDetailItemInfo();
            fundsItemInfo = new FundsItemInfo();
            investorItemInfo = new InvestorItemInfo();
            preOrderItemInfo = new PreOrderItemInfo();

            //交易商及其交易代码（交易商代码 + 后缀）
            FirmInfoResponseVO firmInfo = dataProcess.QueryFundsInfo();
            // FirmID is stored before the loop because each code's suffix is cut at its length.
            Global.FirmID = firmInfo.FirmID;
            Global.CustomerCount = firmInfo.CDS.Count;
            ArrayList trancs = new ArrayList();
            foreach (Code code in firmInfo.CDS)
            {
                // The combo shows only the part after the firm ID (FirmID "F01", code "F01A" shows
                // "A"), while trancs keeps full codes for the filters. PanelOrder joins
                // tbTranc.Text and comboTranc.Text back together. A code shorter than FirmID makes
                // Substring throw.
                comboTranc.Items.Add(code.CD.Substring(Global.FirmID.Length));
                trancs.Add(code.CD);
            }
            // Guarded because setting SelectedIndex to 0 on an empty list throws.
            if (comboTranc.Items.Count > 0)
                comboTranc.SelectedIndex = 0;

            //市场
            Global.MarketHT.Clear();
            ArrayList markets = new ArrayList();
            // A null MarkeInfoList counts as no markets. MarketHT is keyed by MarketID, so a
            // repeated ID keeps the last entry.
            foreach (MarkeInfo market in Global.TradeLibrary.MarketQuery(new MarketQueryRequestVO { UserID = Global.UserID }).MarkeInfoList ?? new List<MarkeInfo>())
            {
                Global.MarketHT[market.MarketID] = market;
                markets.Add(new AddValue(market.MarketName, market.MarketID));
            }
            // Display and value members are set before DataSource so the binding uses AddValue's
            // Display text and Value ID from the start.
            comboMarKet.DisplayMember = "Display";
            comboMarKet.ValueMember = "Value";
            comboMarKet.DataSource = markets;
            // marketID is read from the combo after binding, and the pre-order view starts on the
            // same market.
            marketID = GetCurrentMarKetID();
            queryMarketID = marketID;

            //藏品：全部藏品的名称，下单区为当前市场的藏品
            dataProcess.QueryCommodityInfo("", "");

            //查询条件：第0项为“全部”
            ArrayList commodities = new ArrayList(dataProcess.ht_CommodityInfo.Keys);
            // The keys come from the cache filled by the empty-argument query above, sorted so
            // every filter lists commodities in the same order.
            commodities.Sort();
            // FillFilter puts "全部" at index 0, which is why OrderRowFilter treats only
            // SelectedIndex > 0 as a real condition.
            FillFilter(new ComboBox[] { comboCommodityF2, comboCommodityF3, comboCommodityF4 }, commodities);
            FillFilter(new ComboBox[] { comboTrancF2, comboTrancF3, comboTrancF4 }, trancs);
            // Only entries 1 and 2 of BuySellStrArr are listed, so combo index n maps back to
            // BuySellStrArr[n] in OrderRowFilter.
            FillFilter(new ComboBox[] { comboB_S, comboB_SF3 }, new ArrayList { Global.BuySellStrArr[1], Global.BuySellStrArr[2] });

            SetFormSize();
            ResizeToScreenWidth();
            SetControlText();
            InitControlLayout();
            //SetControlText 清空了行情区标签，之后再选藏品、查行情
            comboCommodityRefresh();

            // Timers start only after markets, codes and commodities are in place, since their
            // handlers use them.
            tradeTime.Start();
            timerSysTime.Start();
            timerLock.Start();
            // Every keyboard or mouse input resets the idle counter that timerLock_Tick
            // increments. The filter is removed in MainForm_FormClosed.
            hook = new LocalHook(delegate { timerLockCount = 0; });
            // Cleared only after all combos are filled, so their change events above do not start
            // filter queries through OrderFilter_Changed.
            LoadFlag = false;
            //第一个选项卡（撤单）
            DelegateLoad();
            // The cancel tab has just been queried, so tab switching does not query it again until
            // a refresh sets the flag.
            DelegateFlag = false;
        }

        /// <summary>
        /// Each combo ends up as "全部" followed by the items; items ["A","B"] give ["全部","A","B"]
        /// with index 0 selected, and selecting it raises SelectedIndexChanged.
        /// </summary>
        private void FillFilter(ComboBox[] comboBoxes, ArrayList items)
        {
            foreach (ComboBox comboBox in comboBoxes)
            {
                comboBox.Items.Clear();
                comboBox.Items.Add("全部");
                comboBox.Items.AddRange(items.ToArray());
                comboBox.SelectedIndex = 0;
            }
        }

        #endregion

        #region 藏品

        /// <summary>
        /// 下单区藏品下拉框：当前市场的藏品，每项为“代码 名称”
        /// </summary>
        private void comboCommodityRefresh()
        {
            // Fetches every commodity with an empty market and filters locally: an empty marketID
            // keeps all of them, otherwise only the current market's.
            comboCommodity.Items.Clear();
            foreach (CommodityInfo info in Global.TradeLibrary.CommodityQuery(new CommodityQueryRequestVO { UserID = Global.UserID, MarketID = "", CommodityID = "" }).CommodityInfoList ?? new List<CommodityInfo>())
            {
                if (marketID.Length == 0 || info.MarketID == marketID)
                    comboCommodity.Items.Add(info.CommodityID + " " + info.CommodityName);
            }
            // Selecting index 0 after Clear changes the index from -1, which raises
            // comboCommodity_SelectedIndexChanged and starts the quote query.
            if (comboCommodity.Items.Count > 0)
                comboCommodity.SelectedIndex = 0;
        }

        /// <summary>
        /// 下拉框文字中的藏品代码
        /// </summary>
        private string GetCommodityID(string text)
        {
            // Returns the text before the first space: " 1001 Name" gives "1001". An empty text
            // gives an empty code.
            return text.Trim().Split(' ')[0];
        }

        private CommodityInfo GetCommodityInfo(string commodityID)
        {
            // Always looks up in the current market, unlike QueryGNCommodity, which uses the
            // market captured when the selection was made.
            return dataProcess.QueryCommodityInfo(marketID, commodityID);
        }

        private bool CheckCommodity(string commodityID)
        {
            // Checks only the cache filled during load; the server is not queried.
            return dataProcess.ht_CommodityInfo.ContainsKey(commodityID);
        }

        /// <summary>
        /// 选择藏品后查询其信息和行情，显示在行情区
        /// </summary>
        private void comboCommodity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set before queueing so the reply check in QueryGNCommodity compares against this
            // selection.
            currentCommodity = GetCommodityID(comboCommodity.Text);
            // Callbacks are created on the UI thread and called only inside Invoke, so label
            // updates happen on the UI thread.
            commdityInfo = new CommdityInfoCallback(FillCommodityInfo);
            fillGNText = new StringObjCallback(FillGNText);
            //查询用选中该藏品时的市场
            ThreadPool.QueueUserWorkItem(QueryGNCommodity, new string[] { marketID, currentCommodity });
        }

        /// <summary>
        /// Runs on a thread pool thread. Both server queries happen here, and Invoke then blocks
        /// until the UI thread has applied or discarded the results.
        /// </summary>
        private void QueryGNCommodity(object selection)
        {
            string[] sel = (string[])selection;
            CommodityInfo commodityInfo = dataProcess.QueryCommodityInfo(sel[0], sel[1]);
            CommData commData = dataProcess.QueryGNCommodityInfo(sel[0], sel[1]);
            HandleCreated();
            Invoke((MethodInvoker)delegate
            {
                //答复到达时已选了别的市场或藏品：行情区不变
                if (sel[0] != marketID || sel[1] != currentCommodity)
                    return;
                // A null commodity answer leaves the limit and settle labels as they were, but the
                // quote levels are still filled.
                if (commodityInfo != null)
                    commdityInfo(commodityInfo);
                fillGNText(commData);
            });
        }

        private void FillCommodityInfo(CommodityInfo commodityInfo)
        {
            labelGNInfo.Text = commodityInfo.CommodityID + " " + commodityInfo.CommodityName;
            labelLimitUpV.Text = commodityInfo.SpreadUp.ToString();
            labelLimitDownV.Text = commodityInfo.SpreadDown.ToString();
            labelPrevClearV.Text = commodityInfo.PrevClear.ToString();
            labelSpread.Text = "最小变动：" + commodityInfo.Spread;
        }

        /// <summary>
        /// Sell levels 1–3 come first, then buy levels 1–3, index-matched with their volumes. A
        /// zero or negative value shows as blank, so SPrice2 = 0 leaves labelSP2 empty.
        /// </summary>
        private void FillGNText(object _commData)
        {
            CommData commData = (CommData)_commData;
            Label[] prices = { labelSP1, labelSP2, labelSP3, labelBP1, labelBP2, labelBP3 };
            double[] priceValues = { commData.SPrice1, commData.SPrice2, commData.SPrice3, commData.BPrice1, commData.BPrice2, commData.BPrice3 };
            Label[] volumes = { labelSV1, labelSV2, labelSV3, labelBV1, labelBV2, labelBV3 };
            long[] volumeValues = { commData.SValue1, commData.SValue2, commData.SValue3, commData.BValue1, commData.BValue2, commData.BValue3 };
            for (int i = 0; i < prices.Length; i++)
            {
                prices[i].Text = priceValues[i] > 0 ? priceValues[i].ToString() : "";
                volumes[i].Text = volumeValues[i] > 0 ? volumeValues[i].ToString() : "";
            }
            labelLastP.Text = commData.Last.ToString();
            labelCountV.Text = commData.VolToday.ToString();
            //买入参考卖一价，卖出参考买一价
            sPrice = commData.Offer;
            bPrice = commData.Bid;
        }

        /// <summary>
        /// Any text that does not parse gives 0: "abc" gives 0, and "12.5" gives 12.5.
        /// </summary>
        private decimal ToDecimal(string str)
        {
            decimal result;
            return decimal.TryParse(str, out result) ? result : 0;
        }

        #endregion

        #region 市场切换后刷新

        /// <summary>
        /// 市场切换后，预埋单按新市场显示，委托类查询页重新查询
        /// </summary>
        private void DelegateRefresh()
        {
            // Only the cancel tab and the order tab are flagged, because they depend on the
            // market; trade, holding and funds tabs keep their data.
            queryMarketID = marketID;
            DelegateFlag = true;
            QueryOrderInfoFlag = true;
            dgPreDelegateRefresh();
        }

        #endregion

        #region 预埋单表格重新绑定

        /// <summary>
        /// Mono 的 DataGridView 每次绑定都重新生成列（列的设置随之丢失），且不为绑定后才加入表中的列生成表格列：
        /// 绑定后按列定义设置各列；预埋单表加入“AutoID”列（合计行排序用）后重新绑定
        /// </summary>
        private void dgPreDelegate_DataSourceChanged(object sender, EventArgs e)
        {
            // Only a DataTable source is handled; a DataView source, or null when unbinding,
            // returns at once.
            DataTable dt = dgPreDelegate.DataSource as DataTable;
            if (dt == null)
                return;
            SetColumns(dgPreDelegate, preOrderItemInfo);
            // Subscribes only while AutoID is still missing. PreDelegateColumnsChanged removes
            // itself and rebinds, and the rebinding runs this method again; AutoID now exists, so
            // no second subscription follows.
            if (!dt.Columns.Contains("AutoID"))
                dt.Columns.CollectionChanged += PreDelegateColumnsChanged;
        }

        /// <summary>
        /// 选择框只由 dgPreDelegate_CellClick 切换：Mono 的表格在 CellClick 之后还会自行切换未只读的勾选框，
        /// 点击当前单元格时还会进入编辑（之后按编辑前的值提交）；故表格只读（见设计器）且不进入编辑
        /// </summary>
        private void dgPreDelegate_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = true;
        }

        private void PreDelegateColumnsChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // The changed column's table is rebound. The handler is removed first, so later column
            // changes do not trigger further rebinding.
            DataTable dt = ((DataColumn)e.Element).Table;
            dt.Columns.CollectionChanged -= PreDelegateColumnsChanged;
            // Setting null and then the table forces the grid to build columns again, including
            // the one just added.
            dgPreDelegate.DataSource = null;
            dgPreDelegate.DataSource = dt;
        }

        #endregion

        #region 界面皮肤

        private void SetSkin()
        {
            groupBoxOrder.BackgroundImage = ControlLayout.SkinImage;
            foreach (DataGridView dg in new DataGridView[] { dgAllOrder, dgUnTrade, dgTradeOrder, dgTrade, dgTradeSum, dgHoldingCollect, dgHoldingDetail, dgPreDelegate })
            {
                // Header visual styles are turned off because otherwise WinForms ignores the
                // header cell style set next.
                dg.EnableHeadersVisualStyles = false;
                dg.DefaultCellStyle = controlLayout.dataGridViewCellStyle;
                dg.ColumnHeadersDefaultCellStyle = controlLayout.columnHeadersDefaultCellStyle;
            }
        }

        #endregion

        #region 撤单、未成交委托查询

        /// <summary>
        /// The callback is stored before the query is queued. Controls stay disabled until
        /// DgAllOrderFill runs on the UI thread.
        /// </summary>
        private void DelegateLoad()
        {
            dgAllOrderFill = new DateSetCallback(DgAllOrderFill);
            EnableControls(false, "数据查询中");
            ThreadPool.QueueUserWorkItem(delegate
            {
                DataSet allOrderDataSet = dataProcess.QueryAllOrderInfo(new OrderQueryRequestVO { UserID = Global.UserID });
                HandleCreated();
                Invoke(dgAllOrderFill, allOrderDataSet);
            });
        }

        private void DgAllOrderFill(DataSet allOrderDataSet)
        {
            // The row filter uses the filter combos at fill time; with radioCancelF2 checked, only
            // orders that can be withdrawn are shown.
            dgAllOrder.DataSource = new DataView(allOrderDataSet.Tables["AllOrder"]) { RowFilter = OrderRowFilter(null, radioCancelF2.Checked) };
            SetColumns(dgAllOrder, allOrderItemInfo);
            // Every column except the select check box is read-only, so only the selection can
            // change.
            foreach (DataGridViewColumn column in dgAllOrder.Columns)
                column.ReadOnly = column.Name != "SelectFlagF2";
            EnableControls(true, "数据查询完毕");
        }

        private void QueryOrderInfoLoad()
        {
            dgOrderFill = new DateSetArrCallback(DgOrderFill);
            EnableControls(false, "数据查询中");
            ThreadPool.QueueUserWorkItem(delegate
            {
                DataSet[] orderDataSets = dataProcess.QueryOrderInfo(new OrderQueryRequestVO { UserID = Global.UserID });
                HandleCreated();
                Invoke(dgOrderFill, new object[] { orderDataSets });
            });
        }

        /// <summary>
        /// Index 0 feeds the unfilled-order grid and index 1 the filled-order grid. Both use the
        /// comboB_SF3 direction filter, and neither uses the cancel-only filter.
        /// </summary>
        private void DgOrderFill(DataSet[] orderDataSets)
        {
            dgUnTrade.DataSource = new DataView(orderDataSets[0].Tables["Order"]) { RowFilter = OrderRowFilter(comboB_SF3, false) };
            dgTradeOrder.DataSource = new DataView(orderDataSets[1].Tables["TradeOrder"]) { RowFilter = OrderRowFilter(comboB_SF3, false) };
            SetColumns(dgUnTrade, orderItemInfo);
            SetColumns(dgTradeOrder, tradeOrderItemInfo);
            EnableControls(true, "数据查询完毕");
        }

        /// <summary>
        /// 按列定义设置表格各列的名称、宽度、格式、排序，不在显示项中的列隐藏
        /// </summary>
        private void SetColumns(DataGridView dg, ItemInfo itemInfo)
        {
            foreach (DataGridViewColumn column in dg.Columns)
            {
                // Columns without a definition keep their generated header and width, but the
                // visibility check below still applies to them.
                ColItemInfo colItemInfo = (ColItemInfo)itemInfo.m_htItemInfo[column.Name];
                if (colItemInfo != null)
                {
                    column.HeaderText = colItemInfo.name;
                    column.MinimumWidth = colItemInfo.width;
                    // The width sets both the minimum width and the fill weight, so in fill mode
                    // columns share space in proportion to their defined widths.
                    column.FillWeight = colItemInfo.width;
                    column.DefaultCellStyle.Format = colItemInfo.format;
                    column.SortMode = colItemInfo.sortID == 1 ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                }
                // m_strItems is a ';'-separated list. With a leading ';' added, "OrderNo;Qty;"
                // becomes ";OrderNo;Qty;": Qty matches ";Qty;", but Price does not match inside
                // TransferPrice. An item without a trailing ';' never matches.
                column.Visible = (";" + itemInfo.m_strItems).Contains(";" + column.Name + ";");
            }
        }

        #endregion
    }
}
