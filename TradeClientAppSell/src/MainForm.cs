/*
 * Shows the investor's account details and manages the grid of locally stored pre-orders. Investor
 * details are fetched on a thread-pool thread, and the form's ListView is filled on the UI thread
 * through Invoke. Pre-orders are read from the XML store in XmlPreDelegate, bound to dgPreDelegate
 * (filtered by market, trader and commodity), and ticked through the SelectFlag checkbox column.
 * Ticked rows are then deleted or submitted. A submission checks each order, sends the accepted
 * ones one by one on a pool thread, and then removes only the successful ones from the XML store.
 * Throughout a submission, idColumns must stay index-aligned with the order list and with the
 * response array.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Runtime.Remoting;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PluginInterface;
using System.Resources;
using TradeClientAppSell.Library;
using static TradeClientAppSell.Library.InterFace;
using SoundHelper = TradeClientAppSell.Library.SoundHelper;
using TradeClientAppSell.Service;
using ToolsLibrary.util;
using TradeInterface.Zenvovel.DataVO;
using System.Linq;

#endregion

namespace TradeClientAppSell
{
    public partial class MainForm : Form
    {
        #region 成员变量

        /// <summary>
        /// Bound to lstInvestorFill in InvestorInfoLoad, so the background query can hand its
        /// result back to the UI thread through Invoke.
        /// </summary>
        private StringObjCallback lstVInvestorFill;

        #region 预埋单

        /// <summary>
        /// Static, so every MainForm instance reads and deletes pre-orders through the same
        /// XML-backed store.
        /// </summary>
        private static XmlDataSet XmlPreDelegate;
        public XmlDataSet XmlCommodity;
        internal DataSet dsCommodity;
        /// <summary>
        /// Holds the full, unfiltered pre-order set last read from XmlPreDelegate; comboLoad builds
        /// its filter choices from Tables[0] of this set, not from whatever the grid currently
        /// shows.
        /// </summary>
        private static DataSet dsPreDelegate;
        private StringObjCallback lstVCommodityFill;
        private StringObjCallback lstVFundsFill;
        private FundsTransfer fundsTransfer;
        private DateSetCallback dgHoldingFill;
        private DateSetCallback dgHoldingDetailFill;
        private bool IsFTime = true;
        private DateSetCallback dgTradeFill;
        private DateSetCallback dgTradeSumFill;
        internal XmlDataSet XmlTransactions;
        internal DataSet dsTransactions;
        private int connectStatus;
        private bool ConnectHQ;
        private bool isDirectfirm;
        private int IdleOnMoudel;
        private int IdleRefreshButton;
        private double sPrice;
        private double bPrice;
        private Broadcast broadcast;
        private int broadcastCount;
        private int MeInfoNum;
        private ListBox lbmain;
        private PreOrder_CommdityInfoCallback preorder_commodityInfo;
        private bool buttonClick;
        private double oldPrice;
        private double newPrice;
        private long querytimes;
        private Order_CommdityInfoCallback butOrderComm;
        private CommdityInfoCallback commdityInfo;
        private NumericQtyInfoCallback numericQtyInfo;
        private BillOrder billOrder;
        private RFGetCommoityCallback rfgetcommodity;
        private FormOrder formOrder;

        private EventHandler settlementRefreshHandler;

        private StringObjCallback fillGNText;

        #endregion

        private int timerLockCount;
        private int sysTimeCount;
        private LocalHook hook;
        private static EventHandler sharedEventHandler;
        private CommodityInfoEventHander commodityInfoChangedHandler;
        private CommodityInfoEventHander investorInfoHandler;
        private EventHandler formEventHandler;
        private bool isAutoPrice;
        private ConditionOrder conditionOrder;
        private DateSetCallback dgAllOrderFill;
        private DateSetArrCallback dgOrderFill;
        internal bool refreshFlag;
        private OrderItemInfo orderItemInfo;
        private TradeOrderItemInfo tradeOrderItemInfo;
        private AllOrderItemInfo allOrderItemInfo;
        private TradeItemInfo tradeItemInfo;
        private TradeSumItemInfo tradeSumItemInfo;
        private HoldingItemInfo holdingItemInfo;
        private HoldingDetailItemInfo holdingDetailItemInfo;
        private FundsItemInfo fundsItemInfo;
        private InvestorItemInfo investorItemInfo;
        private CommodityItemInfo commodityItemInfo;
        private PreOrderItemInfo preOrderItemInfo;

        #endregion

        #region 界面控件

        private IContainer components;
        private System.Windows.Forms.Timer tradeTime;
        private ComboBox comboBox7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn46;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn47;
        private DataGridViewTextBoxColumn Column9;
        private DataGridViewTextBoxColumn Column10;
        private GroupBox groupBoxOrder;
        private ComboBox comboCommodity;
        private NumericUpDown numericQty;
        private NumericUpDown numericPrice;
        private Label labQty;
        private Label labPrice;
        private Label labComCode;
        private ComboBox comboTranc;
        private Label labTrancCode;
        private GroupBox groupBoxB_S;
        private RadioButton radioS;
        private RadioButton radioB;
        private GroupBox groupBoxO_L;
        private RadioButton radioL;
        private RadioButton radioO;
        private Button buttonAddPre;
        private StatusStrip statusInfo;
        private ToolStripStatusLabel info;
        private ToolStripStatusLabel user;
        private ToolStripStatusLabel status;
        private ToolStripStatusLabel time;
        private ContextMenuStrip MenuRefresh;
        private ToolStripMenuItem ToolStripMenuItem;
        private TabPage TabPageF8;
        private GroupBox groupBoxF7;
        private DataGridView dgPreDelegate;
        private DataGridViewCheckBoxColumn SelectFlag;
        private Button buttonDel;
        private Button selAll;
        private Button buttonSel;
        private ComboBox comTranc;
        private ComboBox comCommodity;
        private Label labelTrancF6;
        private Label labelCommodityF6;
        private TabPage TabPageF6;
        private GroupBox groupBoxMoney;
        private ListView lstVFunds;
        private TabPage TabPageF5;
        private GroupBox groupBoxF4;
        private DataGridView dgHoldingCollect;
        private ComboBox comboTrancF4;
        private ComboBox comboCommodityF4;
        private Label labelTrancF4;
        private Label labelCommodityF4;
        private Button buttonSelF4;
        private TabPage TabPageF4;
        private GroupBox groupBoxF3;
        private ComboBox comboB_S;
        private Label labelB_S;
        private DataGridView dgTrade;
        private ComboBox comboTrancF3;
        private ComboBox comboCommodityF3;
        private Label labelTrancF3;
        private Label labelCommodityF3;
        private Button buttonSelF3;
        private GroupBox groupBoxF3_1;
        private RadioButton radioLF3;
        private RadioButton radioAllF3;
        private TabPage TabPageF3;
        private GroupBox groupBoxF2;
        private ComboBox comboTrancF2;
        private ComboBox comboCommodityF2;
        private Label labelTrancF2;
        private Label labelCommodityF2;
        private Button buttonCancelF2;
        private Button buttonAllF2;
        private Button buttonSelF2;
        private GroupBox groupBoxF2_1;
        private RadioButton radioCancelF2;
        private RadioButton radioAllF2;
        private TabPage TabPageF2;
        private GroupBox groupBoxTrade;
        private GroupBox groupBoxUnTrade;
        private TabControl tabMain;
        private Button buttonSelFundsF4;
        private System.Windows.Forms.Timer timerLock;
        private Panel panelLock;
        private Button buttonUnLock;
        private Label labelPwd;
        private TextBox textBoxPwd;
        private Label labelPwdInfo;
        private GroupBox groupBoxGNCommodit;
        private Label labelGNInfo;
        private Label labelBP2;
        private Label labelSP2;
        private Label labelBV3;
        private Label labelSV1;
        private Label labelLimitUpV;
        private Label labelLimitUp;
        private Label labelBP3;
        private Label labelSP1;
        private Label labelB3;
        private Label labelS1;
        private Label labelBV1;
        private Label labelSV3;
        private Label labelLimitDown;
        private Label labelLast;
        private Label labelBP1;
        private Label labelSP3;
        private Label labelB1;
        private Label labelBV2;
        private Label labelS3;
        private Label labelLastP;
        private Label labelSV2;
        private Label labelB2;
        private Label labelCount;
        private Label labelS2;
        private ComboBox comboMarKet;
        private Label labelMarKet;
        private ToolStripButton toolStripButtonLock;
        private ToolStripButton toolStripButtonHelp;
        private ToolStripButton toolStripButtonAbout;
        private ToolStripButton toolStripButtonExit;
        private ToolTip toolTip;
        private HelpProvider helpProvider;
        private Label MessageInfo;
        private Label labelLargestTN;
        private NumericUpDown numericLPrice;
        private Label labelLPrice;
        private ToolStripButton toolStripButtonMsg;
        private SplitContainer splitOrder;
        private Label labelSpread;
        private Button butMinLine;
        private Button butKLine;
        public ToolStrip toolStrip;
        private Button buttonFundsTransfer;
        private SplitContainer m_splitContainer;
        private ToolStripButton toolStripButtonSet;
        private ToolStripButton toolStripButtonOrder;
        private TextBox tbTranc;
        private RadioButton radioOF3;
        private DataGridView dgUnTrade;
        private DataGridView dgTradeOrder;
        private ComboBox comboB_SF3;
        private Label labelB_SF3;
        private DataGridView dgAllOrder;
        private DataGridViewCheckBoxColumn SelectFlagF2;
        private GroupBox gbCloseMode;
        private RadioButton rbCloseH;
        private RadioButton rbCloseT;
        public Button buttonOrder;
        public Button buttonOrder6;
        private Button butConditionOrder;
        private ToolStripButton toolStripButtonBill;
        private Label labelB_SF5;
        private ComboBox comboB_SF5;
        private Panel groupBoxF4_1;
        private RadioButton radioHdCollect;
        private RadioButton radioHdDetail;
        private DataGridView dgHoldingDetail;
        private TabPage TabPageF9;
        private GroupBox groupBoxInvestor;
        private ListView listVInvestor;
        private Label labelLimitDownV;
        private Label labelCountV;
        private Label labelPrevClearV;
        private Panel panel1;
        private Panel SplitterPanel;
        private System.Windows.Forms.Timer timerSysTime;
        private RadioButton radioTradeSum;
        private RadioButton radioTradeDetail;
        private DataGridView dgTradeSum;
        private Button btnTenCount;

        #endregion

        #region 投资人信息

        /// <summary>
        /// Binds the fill callback before queuing the query, because QueryInvestorInfo invokes it
        /// from the pool thread; controls stay disabled until lstInvestorFill re-enables them.
        /// </summary>
        private void InvestorInfoLoad()
        {
            lstVInvestorFill = lstInvestorFill;
            EnableControls(false, "数据查询中");
            ThreadPool.QueueUserWorkItem(QueryInvestorInfo, null);
        }

        /// <summary>
        /// Runs on a ThreadPool thread, so it may not touch controls directly; the result is passed
        /// to lstInvestorFill on the UI thread by Invoke, with HandleCreated called first.
        /// </summary>
        private void QueryInvestorInfo(object state)
        {
            InvestorInfoResponseVO investorInfo = dataProcess.GetInvestorInfo();
            HandleCreated();
            Invoke(lstVInvestorFill, new object[] {investorInfo});
        }

        /// <summary>
        /// Builds a multi-column ListView from investorItemInfo.m_strItems: groups are separated by
        /// '|' and keys within a group by ';'. Each group gets its own label/value column pair, and
        /// the group box widens by 354 pixels per group. Keys other than Account, Name, Bank, Phone
        /// and IDNum are skipped without using up a row. For example, "Account;Name|Bank" gives two
        /// rows: row 0 holds Account and its value, followed by Bank and its value, and row 1 holds
        /// Name.
        /// </summary>
        private void lstInvestorFill(object _investorinfoResponseVO)
        {
            InvestorInfoResponseVO investorInfo = (InvestorInfoResponseVO) _investorinfoResponseVO;
            string account = investorInfo.Account;
            // ListView.Clear removes columns as well as items, which is why every group adds its
            // two columns again below.
            listVInvestor.Clear();
            try
            {
                // Any exception while splitting or filling is logged by the catch below, and the
                // controls are re-enabled after it in every case.
                string[] groups = investorItemInfo.m_strItems.Split('|');
                for (int g = 0; g < groups.Length; g++)
                {
                    listVInvestor.Columns.Add("项目", 140, HorizontalAlignment.Left);
                    listVInvestor.Columns.Add("项目值", 190, HorizontalAlignment.Right);
                    groupBoxInvestor.Width = 354 * (g + 1);
                    string[] itemKeys = groups[g].Split(';');
                    int shown = 0;
                    for (int row = 0; row < itemKeys.Length; row++)
                    {
                        string itemValue;
                        switch (itemKeys[row])
                        {
                            case "Account":
                                itemValue = account;
                                break;
                            case "Name":
                                itemValue = investorInfo.Name;
                                break;
                            case "Bank":
                                itemValue = investorInfo.Bank;
                                break;
                            case "Phone":
                                itemValue = investorInfo.Phone;
                                break;
                            case "IDNum":
                                itemValue = investorInfo.IDNum;
                                break;
                            default:
                                // continue here skips the whole row, so shown is not advanced and
                                // the next known key takes this row position.
                                continue;
                        }
                        ColItemInfo columnInfo = (ColItemInfo) investorItemInfo.m_htItemInfo[itemKeys[row]];
                        // The count of items shown so far selects the existing ListView row, so the
                        // second group adds its pair onto the rows of the first; a row the first
                        // group left empty gets empty cells before the pair.
                        ListViewItem item = shown < listVInvestor.Items.Count ? listVInvestor.Items[shown] : null;
                        shown++;
                        if (item == null)
                        {
                            // Only the first group puts the label in the item's own text; later
                            // groups start an item with an empty first cell and add their label as
                            // a sub-item.
                            item = new ListViewItem(g == 0 ? columnInfo.name : "");
                            listVInvestor.Items.Add(item);
                        }
                        if (g > 0)
                        {
                            while (item.SubItems.Count < 2 * g) item.SubItems.Add("");
                            item.SubItems.Add(columnInfo.name);
                        }
                        item.SubItems.Add(itemValue);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.WriteMsg("查询投资人信息错误：" + ex.Message);
            }
            EnableControls(true, "数据查询完毕");
        }

        #endregion

        #region 预埋单信息

        /// <summary>
        /// Binds the data first, so the grid has its columns, then styles each column that has an
        /// entry in preOrderItemInfo.m_htItemInfo; columns without an entry keep their default
        /// settings. Errors are logged rather than thrown.
        /// </summary>
        private void PreDelegateLoad()
        {
            try
            {
                dgPreDelegateRefresh();
                for (int i = 0; i < dgPreDelegate.Columns.Count; i++)
                {
                    ColItemInfo columnInfo =
                        (ColItemInfo) preOrderItemInfo.m_htItemInfo[dgPreDelegate.Columns[i].Name];
                    if (columnInfo != null)
                    {
                        dgPreDelegate.Columns[i].HeaderText = columnInfo.name;
                        dgPreDelegate.Columns[i].MinimumWidth = columnInfo.width;
                        // Using the configured width both as the minimum and as the fill weight
                        // keeps the columns' relative share when the grid stretches.
                        dgPreDelegate.Columns[i].FillWeight = columnInfo.width;
                        dgPreDelegate.Columns[i].DefaultCellStyle.Format = columnInfo.format;
                        if (columnInfo.sortID == 1)
                        {
                            dgPreDelegate.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
                        }
                        else
                        {
                            dgPreDelegate.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        // Prepending ";" and matching ";name;" makes only whole names count:
                        // ";price;" does not match inside ";LPrice;". A name therefore needs a ';'
                        // after it in m_strItems, including the last one, or its column is hidden.
                        if (!(";" + preOrderItemInfo.m_strItems).Contains(";" + dgPreDelegate.Columns[i].Name + ";"))
                        {
                            dgPreDelegate.Columns[i].Visible = false;
                        }
                        // Only the first column, the SelectFlag checkbox, stays editable, so users
                        // can tick rows but cannot edit pre-order data in the grid.
                        if (i == 0)
                        {
                            dgPreDelegate.Columns[i].ReadOnly = false;
                        }
                        else
                        {
                            dgPreDelegate.Columns[i].ReadOnly = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog.WriteMsg(ex.ToString());
            }
        }

        /// <summary>
        /// Rebuilds the trader and commodity filter lists, with "全部" at index 0 and selected, which
        /// QueryF8 treats as no filter. The rest of each list is the distinct values found in
        /// dsPreDelegate.
        /// </summary>
        private void comboLoad()
        {
            comCommodity.Items.Clear();
            comTranc.Items.Clear();
            comCommodity.Items.Add("全部");
            comTranc.Items.Add("全部");
            comCommodity.SelectedIndex = 0;
            comTranc.SelectedIndex = 0;
            foreach (DataRow row in dsPreDelegate.Tables[0].Rows)
            {
                bool addCom = true;
                bool addTrc = true;
                for (int i = 0; i < comCommodity.Items.Count; i++)
                {
                    // "全部" is always at index 0, so this market test runs at i = 0 for every row.
                    // When several markets exist and one is chosen, commodities from other markets
                    // are left out; trader codes are never filtered by market.
                    if ((Global.MarketHT.Count > 1) && (!string.IsNullOrEmpty(queryMarketID)))
                    {
                        if (!row["MarKet"].ToString().Equals(queryMarketID))
                        {
                            addCom = false;
                            break;
                        }
                    }
                    // Compares the row's commodity code with every entry already listed, so each
                    // code is added once, in the order it first appears.
                    if (row["commodityCode"].ToString().Equals(comCommodity.Items[i].ToString()))
                    {
                        addCom = false;
                        break;
                    }
                }
                for (int i = 0; i < comTranc.Items.Count; i++)
                {
                    if (row["TransactionsCode"].ToString().Equals(comTranc.Items[i].ToString()))
                    {
                        addTrc = false;
                        break;
                    }
                }
                if (addCom)
                {
                    comCommodity.Items.Add(row["commodityCode"].ToString());
                }
                if (addTrc)
                {
                    comTranc.Items.Add(row["TransactionsCode"].ToString());
                }
            }
        }

        /// <summary>
        /// Reloads the pre-orders from XML and binds them. With more than one market, it binds a
        /// copy ordered by ID ascending and limited to queryMarketID when that is set; otherwise it
        /// binds the whole table directly. It then rebuilds the filter combos and calls
        /// DataViewAddQueryF8Sum on the grid.
        /// </summary>
        private void dgPreDelegateRefresh()
        {
            dsPreDelegate = XmlPreDelegate.GetDataSetByXml();
            if ((Global.MarketHT.Count > 1))
            {
                // When queryMarketID is empty, the filter stays empty and every market's rows are
                // bound, still in ID order.
                string filterexpression = string.Empty;
                if (!string.IsNullOrEmpty(queryMarketID))
                {
                    filterexpression = filterexpression + " MarKet= '" + queryMarketID + "'";
                }
                DataTable dt = XmlPreDelegate.GetDataViewByXml(filterexpression, " ID asc").ToTable();
                dgPreDelegate.DataSource = dt;
            }
            else
            {
                dgPreDelegate.DataSource = dsPreDelegate.Tables[0];
            }
            comboLoad();
            DataViewAddQueryF8Sum(dgPreDelegate);
        }

        /// <summary>
        /// Ticks every checkbox except the one on the summary row.
        /// </summary>
        private void selAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
            {
                // Sets each checkbox to the result of the comparison, so this also clears any tick
                // on the "合计" row.
                dgPreDelegate.Rows[i].Cells[0].Value = dgPreDelegate.Rows[i].Cells["TransactionsCode"].Value.ToString() != "合计";
            }
        }

        //预埋个数

        private void btnTenCount_Click(object sender, EventArgs e)
        {
            // count tracks how many real rows have been ticked. Once it reaches preOrderCount,
            // every later row is unticked, so at most preOrderCount rows stay selected. Example:
            // with preOrderCount 10 and 15 rows, rows 0 to 9 are ticked and rows 10 to 14 are
            // cleared. A "合计" row met before the limit is left as it is.
            int count = 0;
            for (int i = 0; i < dgPreDelegate.Rows.Count; i++)
            {
                if (count < preOrderCount)
                {
                    if (dgPreDelegate.Rows[i].Cells["TransactionsCode"].Value.ToString() != "合计")
                    {
                        dgPreDelegate.Rows[i].Cells[0].Value = true;
                        count++;
                    }
                }
                else
                {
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

        private void buttonSel_Click(object sender, EventArgs e)
        {
            QueryF8();
        }

        /// <summary>
        /// Re-filters the bound data from the XML store using the current market and the two combo
        /// selections, then calls DataViewAddQueryF8Sum on the grid and sets the select-all button
        /// caption back to "全选".
        /// </summary>
        private void QueryF8()
        {
            try
            {
                // Starting from " 1=1 " lets every condition below begin with "and". For example,
                // market M1 and trader T1 give " 1=1  and MarKet= 'M1' and TransactionsCode=
                // 'T1'".
                string filterexpression = " 1=1 ";
                if ((Global.MarketHT.Count > 1) && (!string.IsNullOrEmpty(queryMarketID)))
                {
                    filterexpression = filterexpression + " and MarKet= '" + queryMarketID + "'";
                }
                // Index 0 is "全部", so only a real selection adds a condition.
                if (comTranc.SelectedIndex != 0)
                {
                    filterexpression = filterexpression + " and TransactionsCode= '" + comTranc.Text + "'";
                }
                if (comCommodity.SelectedIndex != 0)
                {
                    filterexpression = filterexpression + " and  commodityCode = '" + comCommodity.Text + "'";
                }
                dgPreDelegate.DataSource = XmlPreDelegate.GetDataViewByXml(filterexpression, " ID asc").ToTable();
                DataViewAddQueryF8Sum(dgPreDelegate);
                selAll.Text = "全选";
            }
            catch (Exception ex) { WriteLog.WriteMsg("查询预埋委托信息错误：" + ex.Message); }
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            DeletePreDelegate();
        }

        /// <summary>
        /// Collects the IDs in the second cell of every ticked row, joined with '_', asks for
        /// confirmation, deletes them from the XML store, then rebinds. A result message is shown
        /// in every case, including when nothing was ticked.
        /// </summary>
        private void DeletePreDelegate()
        {
            MessageForm mesform;
            string result = "true";
            string idArrStr = string.Empty;
            string sMessage = string.Empty;
            for (int i = dgPreDelegate.Rows.Count - 1; i >= 0; i--)
            {
                if ((dgPreDelegate["SelectFlag", i].Value != null) && ((bool) dgPreDelegate["SelectFlag", i].Value))
                {
                    // Rows are walked from the bottom up, so the ID string runs in reverse grid
                    // order, e.g. "7_3_". The order does not matter because all IDs are deleted in
                    // one call.
                    idArrStr = idArrStr + dgPreDelegate.Rows[i].Cells[1].Value.ToString() + "_";
                }
            }
            if (!idArrStr.Equals(""))
            {
                mesform = new MessageForm("删除预埋委托信息提示", "确定要删除选定的预埋委托单吗？", 0);
                mesform.Owner = ParentForm;
                mesform.ShowDialog();
                mesform.Dispose();
                // isOK is read after Dispose; it holds the user's choice from the closed dialog.
                if (mesform.isOK)
                {
                    // Removes the trailing '_' before splitting, so no empty ID ends up in the
                    // array passed to DeleteXmlRows.
                    idArrStr = idArrStr.Remove(idArrStr.Length - 1);
                    string[] idArr = idArrStr.Split('_');
                    result = XmlPreDelegate.DeleteXmlRows("id", idArr);
                    // DeleteXmlRows reports success as the string "true"; any other value is
                    // treated as a failure. The grid is refreshed either way.
                    if (result.Equals("true"))
                    {
                        sMessage = "删除成功！";
                    }
                    else
                    {
                        sMessage = "删除失败！";
                    }
                    dgPreDelegateRefresh();
                }
            }
            else
            {
                sMessage = "请至少选择一条记录！";
            }
            if (!sMessage.Equals(""))
            {
                mesform = new MessageForm("删除预埋委托结果", sMessage, 1);
                mesform.Owner = ParentForm;
                mesform.ShowDialog();
                mesform.Dispose();
            }
        }

        /// <summary>
        /// Submits the ticked pre-orders, but only when CheckOrderByTime.CheckOrderTime allows it
        /// for the last submission time and the first-click flag. The flag is cleared as soon as
        /// the check passes.
        /// </summary>
        private void buttonOrder6_Click(object sender, EventArgs e)
        {
            if (CheckOrderByTime.CheckOrderTime(preOrderDateTime, isFirstClickPre))
            {
                isFirstClickPre = false;
                // idColumns is filled in step with orderList, so entry i is the pre-order ID of
                // order i; OrderMessage6 relies on this alignment.
                idColumns.Clear();
                MessageForm mesform = new MessageForm("委托操作", "确定提交所选预埋委托吗？", 0);
                ArrayList orderList = new ArrayList();
                bool selectFlag = false;
                for (int i = 0; i <= dgPreDelegate.Rows.Count - 1; i++)
                {
                    if ((dgPreDelegate["SelectFlag", i].Value != null) && ((bool) dgPreDelegate["SelectFlag", i].Value))
                    {
                        // The confirmation dialog is shown once, when the first ticked row is
                        // found, and the loop then goes on collecting the remaining rows. The
                        // answer is only acted on after the preOrderCount check below.
                        if (!selectFlag)
                        {
                            selectFlag = true;
                            mesform.Owner = ParentForm;
                            mesform.ShowDialog();
                            mesform.Dispose();
                        }
                        OrderRequestVO orderReqVO = new OrderRequestVO
                        {
                            UserID = Global.UserID,
                            CustomerID = dgPreDelegate["TransactionsCode", i].Value.ToString(),
                            BuySell = Global.StrToShort(Global.BuySellStrArr, dgPreDelegate["B_S", i].Value.ToString()),
                            MarketID = dgPreDelegate["MarKet", i].Value.ToString(),
                            CommodityID = dgPreDelegate["commodityCode", i].Value.ToString(),
                            Price = Tools.StrToDouble(dgPreDelegate["price", i].Value.ToString()),
                            Quantity = Tools.StrToLong(dgPreDelegate["qty", i].Value.ToString()),
                            SettleBasis =
                                Global.StrToShort(Global.SettleBasisStrArr, dgPreDelegate["O_L", i].Value.ToString()),
                            LPrice = Tools.StrToDouble(dgPreDelegate["LPrice", i].Value.ToString()),
                            CloseMode = Tools.StrToShort(dgPreDelegate["CloseMode", i].Value.ToString()),
                            TimeFlag = Tools.StrToShort(dgPreDelegate["TimeFlag", i].Value.ToString()),
                            BillType = 0
                        };
                        orderList.Add(orderReqVO);
                        idColumns.Add(dgPreDelegate.Rows[i].Cells[1].Value.ToString());
                    }
                }
                // If more rows are ticked than preOrderCount allows, nothing is sent and a message
                // from the resource file is shown, even if the user has already confirmed.
                if (orderList.Count <= preOrderCount)
                {
                    if (selectFlag)
                    {
                        if (mesform.isOK)
                        {
                            ArrayList orderRealList = new ArrayList();
                            for (int i = 0; i < orderList.Count; i++)
                            {
                                OrderRequestVO orderRequestVO = (OrderRequestVO) orderList[i];
                                // Orders for which GetOppInfo returns false are dropped here
                                // instead of being sent.
                                if (GetOppInfo(orderRequestVO))
                                {
                                    orderRealList.Add(orderRequestVO);
                                }
                                else
                                {
                                    // Removing at orderRealList.Count keeps idColumns aligned with
                                    // the orders that remain. With IDs [a,b,c] and order b
                                    // rejected, the index at that point is 1, leaving [a,c] to
                                    // match the two accepted orders.
                                    idColumns.RemoveAt(orderRealList.Count);
                                }
                            }
                            EnableControls(false, "数据提交中");
                            buttonOrder6.Enabled = false;

                            // The queue call happens even when every order was rejected; Order6
                            // then sends nothing and OrderMessage6 just re-enables the controls.
                            ThreadPool.QueueUserWorkItem(Order6, orderRealList);
                        }
                    }
                    else
                    {
                        mesform = new MessageForm("委托", "请至少选择一条记录！", 1);
                        mesform.Owner = ParentForm;
                        mesform.ShowDialog();
                        mesform.Dispose();
                    }
                }
                else
                {
                    MessageBox.Show(Global.M_ResourceManager.GetString("TradeStr_resultTitle"), "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread. It stamps preOrderDateTime at the start, so the next time check
        /// counts from this submission. It then sends the orders one at a time, in list order, and
        /// passes the responses, index-aligned with the orders, back to the UI thread.
        /// </summary>
        private void Order6(object _orderArr)
        {
            preOrderDateTime = DateTime.Now;
            ArrayList orderArr = (ArrayList) _orderArr;
            ResponseVO[] responseVOArr = new ResponseVO[orderArr.Count];
            for (int i = 0; i < orderArr.Count; i++)
            {
                responseVOArr[i] = dataProcess.Order((OrderRequestVO) orderArr[i]);
            }
            ResponseVOArrCallback callback = OrderMessage6;
            HandleCreated();
            Invoke(callback, new object[] {responseVOArr});
        }

        /// <summary>
        /// Matches each response to idColumns by index. A non-zero RetCode adds "[预埋委托单id：message]"
        /// to the error text shown in the info area. Successful IDs are removed from the XML store,
        /// and failed pre-orders stay in the grid so they can be resubmitted.
        /// </summary>
        private void OrderMessage6(ResponseVO[] responseVOArr)
        {
            bool orderResult = true;
            string sMessage = string.Empty;
            var deleteIds = new List<string>();
            for (int i = 0; i < responseVOArr.Length; i++)
            {
                ResponseVO responseVOi = responseVOArr[i];
                if (responseVOi.RetCode != 0L)
                {
                    orderResult = false;
                    sMessage = sMessage + "[预埋委托单" + idColumns[i] + "：" + responseVOi.RetMessage.Trim()+ "]";
                }
                else
                {
                    deleteIds.Add(idColumns[i]);
                }
            }
            if (!orderResult)
            {
                FillInfoText(sMessage, Global.ErrorColor, displayInfo);
            }
            EnableControls(true, "数据提交完毕");
            buttonOrder6.Enabled = true;
            // idColumns is cleared before the XML deletion, which uses its own copy of the
            // successful IDs.
            this.idColumns.Clear();
            if (deleteIds.Count > 0)
            {
                XmlPreDelegate.DeleteXmlRows("id", deleteIds.ToArray());
                dgPreDelegateRefresh();
                // Sets refreshFlag only when at least one order was accepted.
                refreshFlag = true;
            }
        }

        /// <summary>
        /// Runs after every rebind. Rows whose trimmed TransactionsCode is "合计" are painted light
        /// pink and made read-only, so their checkbox cannot be ticked by hand.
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

        #endregion
    }
}
