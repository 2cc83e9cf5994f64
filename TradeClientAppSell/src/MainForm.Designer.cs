using System.Drawing;
using System.Windows.Forms;

namespace TradeClientAppSell
{
    partial class MainForm
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip = new ToolStrip();
            this.toolStripButtonOrder = new ToolStripButton();
            this.toolStripButtonBill = new ToolStripButton();
            this.toolStripButtonSet = new ToolStripButton();
            this.toolStripButtonMsg = new ToolStripButton();
            this.toolStripButtonLock = new ToolStripButton();
            this.toolStripButtonHelp = new ToolStripButton();
            this.toolStripButtonAbout = new ToolStripButton();
            this.toolStripButtonExit = new ToolStripButton();
            this.statusInfo = new StatusStrip();
            this.info = new ToolStripStatusLabel();
            this.user = new ToolStripStatusLabel();
            this.status = new ToolStripStatusLabel();
            this.time = new ToolStripStatusLabel();
            this.m_splitContainer = new SplitContainer();
            this.tabMain = new TabControl();
            this.MenuRefresh = new ContextMenuStrip(this.components);
            this.ToolStripMenuItem = new ToolStripMenuItem();
            this.TabPageF2 = new TabPage();
            this.groupBoxF2 = new GroupBox();
            this.labelCommodityF2 = new Label();
            this.comboCommodityF2 = new ComboBox();
            this.labelTrancF2 = new Label();
            this.comboTrancF2 = new ComboBox();
            this.groupBoxF2_1 = new GroupBox();
            this.radioAllF2 = new RadioButton();
            this.radioCancelF2 = new RadioButton();
            this.buttonSelF2 = new Button();
            this.buttonAllF2 = new Button();
            this.buttonCancelF2 = new Button();
            this.dgAllOrder = new DataGridView();
            this.SelectFlagF2 = new DataGridViewCheckBoxColumn();
            this.TabPageF3 = new TabPage();
            this.groupBoxUnTrade = new GroupBox();
            this.labelB_SF3 = new Label();
            this.comboB_SF3 = new ComboBox();
            this.dgUnTrade = new DataGridView();
            this.groupBoxTrade = new GroupBox();
            this.dgTradeOrder = new DataGridView();
            this.TabPageF4 = new TabPage();
            this.groupBoxF3 = new GroupBox();
            this.radioTradeDetail = new RadioButton();
            this.radioTradeSum = new RadioButton();
            this.labelCommodityF3 = new Label();
            this.comboCommodityF3 = new ComboBox();
            this.labelTrancF3 = new Label();
            this.comboTrancF3 = new ComboBox();
            this.labelB_S = new Label();
            this.comboB_S = new ComboBox();
            this.groupBoxF3_1 = new GroupBox();
            this.radioAllF3 = new RadioButton();
            this.radioOF3 = new RadioButton();
            this.radioLF3 = new RadioButton();
            this.buttonSelF3 = new Button();
            this.dgTrade = new DataGridView();
            this.dgTradeSum = new DataGridView();
            this.TabPageF5 = new TabPage();
            this.groupBoxF4 = new GroupBox();
            this.radioHdCollect = new RadioButton();
            this.radioHdDetail = new RadioButton();
            this.labelCommodityF4 = new Label();
            this.comboCommodityF4 = new ComboBox();
            this.labelTrancF4 = new Label();
            this.comboTrancF4 = new ComboBox();
            this.labelB_SF5 = new Label();
            this.comboB_SF5 = new ComboBox();
            this.buttonSelF4 = new Button();
            this.dgHoldingCollect = new DataGridView();
            this.dgHoldingDetail = new DataGridView();
            this.TabPageF6 = new TabPage();
            this.groupBoxMoney = new GroupBox();
            this.lstVFunds = new ListView();
            this.buttonSelFundsF4 = new Button();
            this.buttonFundsTransfer = new Button();
            this.TabPageF8 = new TabPage();
            this.groupBoxF7 = new GroupBox();
            this.labelCommodityF6 = new Label();
            this.comCommodity = new ComboBox();
            this.labelTrancF6 = new Label();
            this.comTranc = new ComboBox();
            this.buttonSel = new Button();
            this.selAll = new Button();
            this.btnTenCount = new Button();
            this.buttonDel = new Button();
            this.buttonOrder6 = new Button();
            this.dgPreDelegate = new DataGridView();
            this.SelectFlag = new DataGridViewCheckBoxColumn();
            this.TabPageF9 = new TabPage();
            this.groupBoxInvestor = new GroupBox();
            this.listVInvestor = new ListView();
            this.groupBoxOrder = new GroupBox();
            this.labelMarKet = new Label();
            this.comboMarKet = new ComboBox();
            this.labTrancCode = new Label();
            this.tbTranc = new TextBox();
            this.comboTranc = new ComboBox();
            this.labComCode = new Label();
            this.comboCommodity = new ComboBox();
            this.groupBoxB_S = new GroupBox();
            this.radioB = new RadioButton();
            this.radioS = new RadioButton();
            this.groupBoxO_L = new GroupBox();
            this.radioO = new RadioButton();
            this.radioL = new RadioButton();
            this.labPrice = new Label();
            this.numericPrice = new NumericUpDown();
            this.labQty = new Label();
            this.numericQty = new NumericUpDown();
            this.gbCloseMode = new GroupBox();
            this.rbCloseT = new RadioButton();
            this.rbCloseH = new RadioButton();
            this.labelLPrice = new Label();
            this.numericLPrice = new NumericUpDown();
            this.labelLargestTN = new Label();
            this.labelSpread = new Label();
            this.buttonOrder = new Button();
            this.buttonAddPre = new Button();
            this.butConditionOrder = new Button();
            this.groupBoxGNCommodit = new GroupBox();
            this.labelGNInfo = new Label();
            this.labelS3 = new Label();
            this.labelSP3 = new Label();
            this.labelSV3 = new Label();
            this.labelS2 = new Label();
            this.labelSP2 = new Label();
            this.labelSV2 = new Label();
            this.labelS1 = new Label();
            this.labelSP1 = new Label();
            this.labelSV1 = new Label();
            this.labelB1 = new Label();
            this.labelBP1 = new Label();
            this.labelBV1 = new Label();
            this.labelB2 = new Label();
            this.labelBP2 = new Label();
            this.labelBV2 = new Label();
            this.labelB3 = new Label();
            this.labelBP3 = new Label();
            this.labelBV3 = new Label();
            this.labelLast = new Label();
            this.labelLastP = new Label();
            this.labelLimitUp = new Label();
            this.labelLimitUpV = new Label();
            this.labelLimitDown = new Label();
            this.labelLimitDownV = new Label();
            this.labelCount = new Label();
            this.labelCountV = new Label();
            this.labelPrevClearV = new Label();
            this.butKLine = new Button();
            this.butMinLine = new Button();
            this.MessageInfo = new Label();
            this.panelLock = new Panel();
            this.labelPwdInfo = new Label();
            this.labelPwd = new Label();
            this.textBoxPwd = new TextBox();
            this.buttonUnLock = new Button();
            this.tradeTime = new Timer(this.components);
            this.timerSysTime = new Timer(this.components);
            this.timerLock = new Timer(this.components);
            this.helpProvider = new HelpProvider();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip -- 最后一项（退出）由插件宿主移除
            // 
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonOrder, this.toolStripButtonBill, this.toolStripButtonSet, this.toolStripButtonMsg,
                this.toolStripButtonLock, this.toolStripButtonHelp, this.toolStripButtonAbout, this.toolStripButtonExit});
            this.toolStripButtonOrder.Name = "toolStripButtonOrder";
            this.toolStripButtonOrder.Text = "委托";
            this.toolStripButtonBill.Name = "toolStripButtonBill";
            this.toolStripButtonBill.Text = "交易单";
            this.toolStripButtonSet.Name = "toolStripButtonSet";
            this.toolStripButtonSet.Text = "设置";
            this.toolStripButtonMsg.Name = "toolStripButtonMsg";
            this.toolStripButtonMsg.Text = "消息";
            this.toolStripButtonLock.Name = "toolStripButtonLock";
            this.toolStripButtonLock.Text = "锁定";
            this.toolStripButtonHelp.Name = "toolStripButtonHelp";
            this.toolStripButtonHelp.Text = "帮助";
            this.toolStripButtonAbout.Name = "toolStripButtonAbout";
            this.toolStripButtonAbout.Text = "关于";
            this.toolStripButtonExit.Name = "toolStripButtonExit";
            this.toolStripButtonExit.Text = "退出";
            this.toolStripButtonOrder.Click += new System.EventHandler(this.toolStripButtonOrder_Click);
            this.toolStripButtonBill.Click += new System.EventHandler(this.toolStripButtonBill_Click);
            this.toolStripButtonMsg.Click += new System.EventHandler(this.toolStripButtonMsg_Click);
            this.toolStripButtonLock.Click += new System.EventHandler(this.toolStripButtonLock_Click);
            this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
            this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
            this.toolStripButtonExit.Click += new System.EventHandler(this.toolStripButtonExit_Click);
            this.helpProvider.HelpNamespace = "Help.htm";
            // 
            // statusInfo
            // 
            this.statusInfo.Name = "statusInfo";
            this.statusInfo.Items.AddRange(new ToolStripItem[] { this.info, this.user, this.status, this.time });
            this.info.Name = "info";
            this.info.Spring = true;
            this.info.TextAlign = ContentAlignment.MiddleLeft;
            this.info.Text = "信息提示：";
            this.user.Name = "user";
            this.status.Name = "status";
            this.time.Name = "time";
            // 
            // m_splitContainer -- 左：查询选项卡；右：下单区和行情区
            // 
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Dock = DockStyle.Fill;
            this.m_splitContainer.FixedPanel = FixedPanel.Panel2;
            this.m_splitContainer.Size = new Size(1024, 260);
            this.m_splitContainer.SplitterDistance = 484;
            this.m_splitContainer.Panel1.Controls.Add(this.tabMain);
            this.m_splitContainer.Panel2.Controls.Add(this.groupBoxGNCommodit);
            this.m_splitContainer.Panel2.Controls.Add(this.groupBoxOrder);
            this.m_splitContainer.Panel2.AutoScroll = true;
            // 
            // tabMain -- 顺序同 F2..F8 键：撤单、未成交、成交、持仓、资金、预埋、交易商
            // 
            this.tabMain.Name = "tabMain";
            this.tabMain.Dock = DockStyle.Fill;
            this.tabMain.ContextMenuStrip = this.MenuRefresh;
            this.tabMain.Controls.AddRange(new Control[] { this.TabPageF2, this.TabPageF3, this.TabPageF4, this.TabPageF5, this.TabPageF6, this.TabPageF8, this.TabPageF9 });
            this.tabMain.Selecting += new TabControlCancelEventHandler(this.tabMain_Selecting);
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.tabMain_SelectedIndexChanged);
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this.OrderFilter_Share);
            this.MenuRefresh.Name = "MenuRefresh";
            this.MenuRefresh.Items.Add(this.ToolStripMenuItem);
            this.ToolStripMenuItem.Name = "ToolStripMenuItem";
            this.ToolStripMenuItem.Text = "刷新";
            this.ToolStripMenuItem.Click += new System.EventHandler(this.ToolStripMenuItem_Click);
            // 
            // TabPageF2 -- 撤单
            // 
            this.TabPageF2.Name = "TabPageF2";
            this.TabPageF2.Controls.Add(this.dgAllOrder);
            this.TabPageF2.Controls.Add(this.groupBoxF2);
            this.groupBoxF2.Name = "groupBoxF2";
            this.groupBoxF2.Dock = DockStyle.Top;
            this.groupBoxF2.Height = 48;
            this.groupBoxF2.Controls.AddRange(new Control[] { this.labelCommodityF2, this.comboCommodityF2, this.labelTrancF2, this.comboTrancF2, this.groupBoxF2_1, this.buttonSelF2, this.buttonAllF2, this.buttonCancelF2 });
            this.labelCommodityF2.Name = "labelCommodityF2";
            this.labelCommodityF2.SetBounds(6, 20, 60, 16);
            this.comboCommodityF2.Name = "comboCommodityF2";
            this.comboCommodityF2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCommodityF2.SetBounds(68, 16, 80, 20);
            this.comboCommodityF2.SelectedIndexChanged += new System.EventHandler(this.OrderFilter_Changed);
            this.labelTrancF2.Name = "labelTrancF2";
            this.labelTrancF2.SetBounds(156, 20, 60, 16);
            this.comboTrancF2.Name = "comboTrancF2";
            this.comboTrancF2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboTrancF2.SetBounds(218, 16, 80, 20);
            this.comboTrancF2.SelectedIndexChanged += new System.EventHandler(this.OrderFilter_Changed);
            this.groupBoxF2_1.Name = "groupBoxF2_1";
            this.groupBoxF2_1.SetBounds(306, 6, 130, 36);
            this.groupBoxF2_1.Controls.AddRange(new Control[] { this.radioAllF2, this.radioCancelF2 });
            this.radioAllF2.Name = "radioAllF2";
            this.radioAllF2.Checked = true;
            this.radioAllF2.SetBounds(6, 13, 58, 18);
            this.radioCancelF2.Name = "radioCancelF2";
            this.radioCancelF2.SetBounds(66, 13, 60, 18);
            this.radioCancelF2.CheckedChanged += new System.EventHandler(this.OrderFilter_Changed);
            this.buttonSelF2.Name = "buttonSelF2";
            this.buttonSelF2.SetBounds(442, 15, 60, 23);
            this.buttonSelF2.Click += new System.EventHandler(this.buttonSel_Query);
            this.buttonAllF2.Name = "buttonAllF2";
            this.buttonAllF2.SetBounds(506, 15, 60, 23);
            this.buttonAllF2.Click += new System.EventHandler(this.buttonAllF2_Click);
            this.buttonCancelF2.Name = "buttonCancelF2";
            this.buttonCancelF2.SetBounds(570, 15, 60, 23);
            this.buttonCancelF2.Click += new System.EventHandler(this.buttonCancelF2_Click);
            this.dgAllOrder.Name = "dgAllOrder";
            this.dgAllOrder.Dock = DockStyle.Fill;
            this.dgAllOrder.AllowUserToAddRows = false;
            this.dgAllOrder.RowHeadersVisible = false;
            this.dgAllOrder.Columns.Add(this.SelectFlagF2);
            this.SelectFlagF2.Name = "SelectFlagF2";
            // 
            // TabPageF3 -- 未成交委托
            // 
            this.TabPageF3.Name = "TabPageF3";
            this.TabPageF3.Padding = new Padding(0, 30, 0, 0);
            this.TabPageF3.Controls.AddRange(new Control[] { this.labelB_SF3, this.comboB_SF3, this.groupBoxUnTrade, this.groupBoxTrade });
            this.labelB_SF3.Name = "labelB_SF3";
            this.labelB_SF3.SetBounds(306, 8, 60, 16);
            this.comboB_SF3.Name = "comboB_SF3";
            this.comboB_SF3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboB_SF3.SetBounds(368, 4, 70, 20);
            this.comboB_SF3.SelectedIndexChanged += new System.EventHandler(this.OrderFilter_Changed);
            this.groupBoxUnTrade.Name = "groupBoxUnTrade";
            this.groupBoxUnTrade.Dock = DockStyle.Fill;
            this.groupBoxUnTrade.Controls.Add(this.dgUnTrade);
            this.dgUnTrade.Name = "dgUnTrade";
            this.dgUnTrade.Dock = DockStyle.Fill;
            this.dgUnTrade.AllowUserToAddRows = false;
            this.dgUnTrade.ReadOnly = true;
            this.dgUnTrade.RowHeadersVisible = false;
            this.groupBoxTrade.Name = "groupBoxTrade";
            this.groupBoxTrade.Dock = DockStyle.Right;
            this.groupBoxTrade.Width = 300;
            this.groupBoxTrade.Controls.Add(this.dgTradeOrder);
            this.dgTradeOrder.Name = "dgTradeOrder";
            this.dgTradeOrder.Dock = DockStyle.Fill;
            this.dgTradeOrder.AllowUserToAddRows = false;
            this.dgTradeOrder.ReadOnly = true;
            this.dgTradeOrder.RowHeadersVisible = false;
            // 
            // TabPageF4 -- 查成交（明细/汇总）
            // 
            this.TabPageF4.Name = "TabPageF4";
            this.TabPageF4.Controls.Add(this.dgTrade);
            this.TabPageF4.Controls.Add(this.dgTradeSum);
            this.TabPageF4.Controls.Add(this.groupBoxF3);
            this.groupBoxF3.Name = "groupBoxF3";
            this.groupBoxF3.Dock = DockStyle.Top;
            this.groupBoxF3.Height = 48;
            this.groupBoxF3.Controls.AddRange(new Control[] { this.radioTradeDetail, this.radioTradeSum, this.labelCommodityF3, this.comboCommodityF3, this.labelTrancF3, this.comboTrancF3, this.labelB_S, this.comboB_S, this.groupBoxF3_1, this.buttonSelF3 });
            this.radioTradeDetail.Name = "radioTradeDetail";
            this.radioTradeDetail.Text = "明细";
            this.radioTradeDetail.SetBounds(4, 18, 46, 18);
            this.radioTradeDetail.CheckedChanged += new System.EventHandler(this.radioTradeDetail_CheckedChanged);
            this.radioTradeSum.Name = "radioTradeSum";
            this.radioTradeSum.Text = "汇总";
            this.radioTradeSum.SetBounds(50, 18, 46, 18);
            this.labelCommodityF3.Name = "labelCommodityF3";
            this.labelCommodityF3.SetBounds(98, 20, 58, 16);
            this.comboCommodityF3.Name = "comboCommodityF3";
            this.comboCommodityF3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCommodityF3.SetBounds(156, 16, 70, 20);
            this.comboCommodityF3.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.labelTrancF3.Name = "labelTrancF3";
            this.labelTrancF3.SetBounds(230, 20, 58, 16);
            this.comboTrancF3.Name = "comboTrancF3";
            this.comboTrancF3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboTrancF3.SetBounds(288, 16, 70, 20);
            this.comboTrancF3.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.labelB_S.Name = "labelB_S";
            this.labelB_S.SetBounds(362, 20, 40, 16);
            this.comboB_S.Name = "comboB_S";
            this.comboB_S.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboB_S.SetBounds(402, 16, 50, 20);
            this.comboB_S.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.groupBoxF3_1.Name = "groupBoxF3_1";
            this.groupBoxF3_1.SetBounds(456, 6, 150, 36);
            this.groupBoxF3_1.Controls.AddRange(new Control[] { this.radioAllF3, this.radioOF3, this.radioLF3 });
            this.radioAllF3.Name = "radioAllF3";
            this.radioAllF3.Checked = true;
            this.radioAllF3.SetBounds(4, 13, 48, 18);
            this.radioAllF3.CheckedChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.radioOF3.Name = "radioOF3";
            this.radioOF3.SetBounds(52, 13, 48, 18);
            this.radioOF3.CheckedChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.radioLF3.Name = "radioLF3";
            this.radioLF3.SetBounds(100, 13, 48, 18);
            this.radioLF3.CheckedChanged += new System.EventHandler(this.comboCommodityF3_SelectedIndexChanged);
            this.buttonSelF3.Name = "buttonSelF3";
            this.buttonSelF3.SetBounds(610, 15, 50, 23);
            this.buttonSelF3.Click += new System.EventHandler(this.buttonSel_Query);
            this.dgTrade.Name = "dgTrade";
            this.dgTrade.Dock = DockStyle.Fill;
            this.dgTrade.AllowUserToAddRows = false;
            this.dgTrade.ReadOnly = true;
            this.dgTrade.RowHeadersVisible = false;
            this.dgTrade.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgTrade_DataBindingComplete);
            this.dgTrade.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgTrade_ColumnHeaderMouseClick);
            this.dgTrade.CellContentClick += new DataGridViewCellEventHandler(this.dgTrade_CellContentClick);
            this.dgTrade.Sorted += new System.EventHandler(this.Grid_Sorted);
            this.dgTrade.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Grid_Sorted);
            this.dgTradeSum.Name = "dgTradeSum";
            this.dgTradeSum.Dock = DockStyle.Fill;
            this.dgTradeSum.AllowUserToAddRows = false;
            this.dgTradeSum.ReadOnly = true;
            this.dgTradeSum.RowHeadersVisible = false;
            this.dgTradeSum.Visible = false;
            // 
            // TabPageF5 -- 持仓（汇总/明细）
            // 
            this.TabPageF5.Name = "TabPageF5";
            this.TabPageF5.Controls.Add(this.dgHoldingCollect);
            this.TabPageF5.Controls.Add(this.dgHoldingDetail);
            this.TabPageF5.Controls.Add(this.groupBoxF4);
            this.groupBoxF4.Name = "groupBoxF4";
            this.groupBoxF4.Dock = DockStyle.Top;
            this.groupBoxF4.Height = 48;
            this.groupBoxF4.Controls.AddRange(new Control[] { this.radioHdCollect, this.radioHdDetail, this.labelCommodityF4, this.comboCommodityF4, this.labelTrancF4, this.comboTrancF4, this.labelB_SF5, this.comboB_SF5, this.buttonSelF4 });
            this.radioHdCollect.Name = "radioHdCollect";
            this.radioHdCollect.Checked = true;
            this.radioHdCollect.SetBounds(6, 18, 50, 18);
            this.radioHdCollect.CheckedChanged += new System.EventHandler(this.DtatViewIsVisible_SelectedIndexChanged);
            this.radioHdDetail.Name = "radioHdDetail";
            this.radioHdDetail.SetBounds(58, 18, 50, 18);
            this.labelCommodityF4.Name = "labelCommodityF4";
            this.labelCommodityF4.SetBounds(112, 20, 60, 16);
            this.comboCommodityF4.Name = "comboCommodityF4";
            this.comboCommodityF4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboCommodityF4.SetBounds(174, 16, 80, 20);
            this.comboCommodityF4.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF4_SelectedIndexChanged);
            this.labelTrancF4.Name = "labelTrancF4";
            this.labelTrancF4.SetBounds(262, 20, 60, 16);
            this.comboTrancF4.Name = "comboTrancF4";
            this.comboTrancF4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboTrancF4.SetBounds(324, 16, 80, 20);
            this.comboTrancF4.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF4_SelectedIndexChanged);
            this.labelB_SF5.Name = "labelB_SF5";
            this.labelB_SF5.SetBounds(412, 20, 60, 16);
            this.comboB_SF5.Name = "comboB_SF5";
            this.comboB_SF5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboB_SF5.SetBounds(474, 16, 60, 20);
            this.comboB_SF5.SelectedIndexChanged += new System.EventHandler(this.comboCommodityF4_SelectedIndexChanged);
            this.buttonSelF4.Name = "buttonSelF4";
            this.buttonSelF4.SetBounds(542, 15, 60, 23);
            this.buttonSelF4.Click += new System.EventHandler(this.buttonSel_Query);
            this.dgHoldingCollect.Name = "dgHoldingCollect";
            this.dgHoldingCollect.Dock = DockStyle.Fill;
            this.dgHoldingCollect.AllowUserToAddRows = false;
            this.dgHoldingCollect.ReadOnly = true;
            this.dgHoldingCollect.RowHeadersVisible = false;
            this.dgHoldingCollect.CellClick += new DataGridViewCellEventHandler(this.dgHoldingCollect_CellClick);
            this.dgHoldingCollect.CellDoubleClick += new DataGridViewCellEventHandler(this.dgHoldingCollect_CellDoubleClick);
            this.dgHoldingCollect.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgHoldingCollect_CellFormatting);
            this.dgHoldingCollect.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgHoldingCollect_ColumnHeaderMouseClick);
            this.dgHoldingCollect.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgHoldingCollect_DataBindingComplete);
            this.dgHoldingDetail.Name = "dgHoldingDetail";
            this.dgHoldingDetail.Dock = DockStyle.Fill;
            this.dgHoldingDetail.AllowUserToAddRows = false;
            this.dgHoldingDetail.ReadOnly = true;
            this.dgHoldingDetail.RowHeadersVisible = false;
            this.dgHoldingDetail.Visible = false;
            this.dgHoldingDetail.CellClick += new DataGridViewCellEventHandler(this.dgHoldingDetail_CellClick);
            this.dgHoldingDetail.CellDoubleClick += new DataGridViewCellEventHandler(this.dgHoldingDetail_CellDoubleClick);
            this.dgHoldingDetail.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgHoldingDetail_CellFormatting);
            this.dgHoldingDetail.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgHoldingDetail_ColumnHeaderMouseClick);
            this.dgHoldingDetail.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Grid_Sorted);
            this.dgHoldingDetail.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgHoldingDetail_DataBindingComplete);
            // 
            // TabPageF6 -- 资金
            // 
            this.TabPageF6.Name = "TabPageF6";
            this.TabPageF6.Padding = new Padding(0, 30, 0, 0);
            this.TabPageF6.Controls.AddRange(new Control[] { this.groupBoxMoney, this.buttonSelFundsF4, this.buttonFundsTransfer });
            this.groupBoxMoney.Name = "groupBoxMoney";
            this.groupBoxMoney.Dock = DockStyle.Left;
            this.groupBoxMoney.Controls.Add(this.lstVFunds);
            this.lstVFunds.Name = "lstVFunds";
            this.lstVFunds.Dock = DockStyle.Fill;
            this.lstVFunds.View = View.Details;
            this.lstVFunds.FullRowSelect = true;
            this.lstVFunds.GridLines = true;
            this.buttonSelFundsF4.Name = "buttonSelFundsF4";
            this.buttonSelFundsF4.SetBounds(3, 3, 75, 23);
            this.buttonSelFundsF4.Click += new System.EventHandler(this.buttonSel_Query);
            this.buttonFundsTransfer.Name = "buttonFundsTransfer";
            this.buttonFundsTransfer.SetBounds(84, 3, 75, 23);
            this.buttonFundsTransfer.Click += new System.EventHandler(this.buttonFundsTransfer_Click);
            // 
            // TabPageF8 -- 预埋委托
            // 
            this.TabPageF8.Name = "TabPageF8";
            this.TabPageF8.Controls.Add(this.dgPreDelegate);
            this.TabPageF8.Controls.Add(this.groupBoxF7);
            this.groupBoxF7.Name = "groupBoxF7";
            this.groupBoxF7.Dock = DockStyle.Top;
            this.groupBoxF7.Height = 48;
            this.groupBoxF7.Controls.AddRange(new Control[] { this.labelCommodityF6, this.comCommodity, this.labelTrancF6, this.comTranc, this.buttonSel, this.selAll, this.btnTenCount, this.buttonDel, this.buttonOrder6 });
            this.labelCommodityF6.Name = "labelCommodityF6";
            this.labelCommodityF6.SetBounds(6, 20, 60, 16);
            this.comCommodity.Name = "comCommodity";
            this.comCommodity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comCommodity.SetBounds(68, 16, 80, 20);
            this.comCommodity.SelectedIndexChanged += new System.EventHandler(this.comCommodity_SelectedIndexChanged);
            this.labelTrancF6.Name = "labelTrancF6";
            this.labelTrancF6.SetBounds(156, 20, 60, 16);
            this.comTranc.Name = "comTranc";
            this.comTranc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comTranc.SetBounds(218, 16, 80, 20);
            this.comTranc.SelectedIndexChanged += new System.EventHandler(this.comTranc_SelectedIndexChanged);
            this.buttonSel.Name = "buttonSel";
            this.buttonSel.SetBounds(306, 15, 60, 23);
            this.buttonSel.Click += new System.EventHandler(this.buttonSel_Click);
            this.selAll.Name = "selAll";
            this.selAll.SetBounds(370, 15, 60, 23);
            this.selAll.Click += new System.EventHandler(this.selAll_Click);
            this.btnTenCount.Name = "btnTenCount";
            this.btnTenCount.SetBounds(434, 15, 60, 23);
            this.btnTenCount.Click += new System.EventHandler(this.btnTenCount_Click);
            this.buttonDel.Name = "buttonDel";
            this.buttonDel.SetBounds(498, 15, 60, 23);
            this.buttonDel.Click += new System.EventHandler(this.buttonDel_Click);
            this.buttonOrder6.Name = "buttonOrder6";
            this.buttonOrder6.SetBounds(562, 15, 60, 23);
            this.buttonOrder6.Click += new System.EventHandler(this.buttonOrder6_Click);
            this.dgPreDelegate.Name = "dgPreDelegate";
            this.dgPreDelegate.Dock = DockStyle.Fill;
            this.dgPreDelegate.AllowUserToAddRows = false;
            this.dgPreDelegate.RowHeadersVisible = false;
            this.dgPreDelegate.ReadOnly = true;
            this.dgPreDelegate.Columns.Add(this.SelectFlag);
            this.dgPreDelegate.CellClick += new DataGridViewCellEventHandler(this.dgPreDelegate_CellClick);
            this.dgPreDelegate.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dgPreDelegate_CellBeginEdit);
            this.dgPreDelegate.CellDoubleClick += new DataGridViewCellEventHandler(this.dgPreDelegate_CellDoubleClick);
            this.dgPreDelegate.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgPreDelegate_ColumnHeaderMouseClick);
            this.dgPreDelegate.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgPreDelegate_DataBindingComplete);
            this.dgPreDelegate.DataSourceChanged += new System.EventHandler(this.dgPreDelegate_DataSourceChanged);
            this.SelectFlag.Name = "SelectFlag";
            // 
            // TabPageF9 -- 交易商信息
            // 
            this.TabPageF9.Name = "TabPageF9";
            this.TabPageF9.Text = "交易商信息";
            this.TabPageF9.Controls.Add(this.groupBoxInvestor);
            this.groupBoxInvestor.Name = "groupBoxInvestor";
            this.groupBoxInvestor.Text = "投资人信息";
            this.groupBoxInvestor.Dock = DockStyle.Left;
            this.groupBoxInvestor.Controls.Add(this.listVInvestor);
            this.listVInvestor.Name = "listVInvestor";
            this.listVInvestor.Dock = DockStyle.Fill;
            this.listVInvestor.View = View.Details;
            this.listVInvestor.GridLines = true;
            // 
            // groupBoxOrder -- 下单区
            // 
            this.groupBoxOrder.Name = "groupBoxOrder";
            this.groupBoxOrder.Dock = DockStyle.Left;
            this.groupBoxOrder.Width = 236;
            this.groupBoxOrder.Controls.AddRange(new Control[] {
                this.labelMarKet, this.comboMarKet, this.labTrancCode, this.tbTranc, this.comboTranc, this.labComCode, this.comboCommodity,
                this.groupBoxB_S, this.groupBoxO_L, this.labPrice, this.numericPrice, this.labQty, this.numericQty, this.gbCloseMode,
                this.labelLPrice, this.numericLPrice, this.labelLargestTN, this.labelSpread, this.buttonOrder, this.buttonAddPre, this.butConditionOrder });
            this.labelMarKet.Name = "labelMarKet";
            this.labelMarKet.SetBounds(6, 20, 64, 16);
            this.comboMarKet.Name = "comboMarKet";
            this.comboMarKet.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboMarKet.SetBounds(72, 16, 156, 20);
            this.comboMarKet.SelectedIndexChanged += new System.EventHandler(this.comboMarKet_SelectedIndexChanged);
            this.labTrancCode.Name = "labTrancCode";
            this.labTrancCode.SetBounds(6, 44, 64, 16);
            this.tbTranc.Name = "tbTranc";
            this.tbTranc.ReadOnly = true;
            this.tbTranc.SetBounds(72, 40, 78, 20);
            this.comboTranc.Name = "comboTranc";
            this.comboTranc.SetBounds(152, 40, 76, 20);
            this.comboTranc.KeyPress += new KeyPressEventHandler(this.comboTranc_KeyPress);
            this.labComCode.Name = "labComCode";
            this.labComCode.SetBounds(6, 68, 64, 16);
            this.comboCommodity.Name = "comboCommodity";
            this.comboCommodity.SetBounds(72, 64, 156, 20);
            this.comboCommodity.SelectedIndexChanged += new System.EventHandler(this.comboCommodity_SelectedIndexChanged);
            this.groupBoxB_S.Name = "groupBoxB_S";
            this.groupBoxB_S.SetBounds(6, 86, 108, 36);
            this.groupBoxB_S.Controls.AddRange(new Control[] { this.radioB, this.radioS });
            this.radioB.Name = "radioB";
            this.radioB.Checked = true;
            this.radioB.SetBounds(6, 13, 48, 18);
            this.radioB.CheckedChanged += new System.EventHandler(this.radioB_CheckedChanged);
            this.radioS.Name = "radioS";
            this.radioS.SetBounds(56, 13, 48, 18);
            this.groupBoxO_L.Name = "groupBoxO_L";
            this.groupBoxO_L.SetBounds(120, 86, 108, 36);
            this.groupBoxO_L.Controls.AddRange(new Control[] { this.radioO, this.radioL });
            this.radioO.Name = "radioO";
            this.radioO.Checked = true;
            this.radioO.SetBounds(6, 13, 48, 18);
            this.radioL.Name = "radioL";
            this.radioL.SetBounds(56, 13, 48, 18);
            this.labPrice.Name = "labPrice";
            this.labPrice.SetBounds(6, 132, 64, 16);
            this.numericPrice.Name = "numericPrice";
            this.numericPrice.DecimalPlaces = 2;
            this.numericPrice.Maximum = 99999999;
            this.numericPrice.SetBounds(72, 128, 156, 20);
            this.numericPrice.ValueChanged += new System.EventHandler(this.numericPrice_ValueChanged);
            this.numericPrice.KeyUp += new KeyEventHandler(this.numericPrice_KeyUp);
            this.labQty.Name = "labQty";
            this.labQty.SetBounds(6, 156, 64, 16);
            this.numericQty.Name = "numericQty";
            this.numericQty.Maximum = 99999999;
            this.numericQty.SetBounds(72, 152, 156, 20);
            this.numericQty.Enter += new System.EventHandler(this.numericQty_Enter);
            this.numericQty.KeyUp += new KeyEventHandler(this.numericQty_KeyUp);
            this.gbCloseMode.Name = "gbCloseMode";
            this.gbCloseMode.SetBounds(6, 172, 222, 32);
            this.gbCloseMode.Visible = false;
            this.gbCloseMode.Controls.AddRange(new Control[] { this.rbCloseT, this.rbCloseH });
            this.rbCloseT.Name = "rbCloseT";
            this.rbCloseT.Checked = true;
            this.rbCloseT.SetBounds(6, 11, 80, 18);
            this.rbCloseH.Name = "rbCloseH";
            this.rbCloseH.SetBounds(100, 11, 80, 18);
            this.labelLPrice.Name = "labelLPrice";
            this.labelLPrice.Text = "止损价：";
            this.labelLPrice.SetBounds(6, 180, 64, 16);
            this.labelLPrice.Visible = false;
            this.numericLPrice.Name = "numericLPrice";
            this.numericLPrice.DecimalPlaces = 2;
            this.numericLPrice.Maximum = 99999999;
            this.numericLPrice.SetBounds(72, 176, 156, 20);
            this.numericLPrice.Visible = false;
            this.labelLargestTN.Name = "labelLargestTN";
            this.labelLargestTN.SetBounds(6, 174, 130, 16);
            this.labelSpread.Name = "labelSpread";
            this.labelSpread.SetBounds(136, 174, 92, 16);
            this.buttonOrder.Name = "buttonOrder";
            this.buttonOrder.SetBounds(6, 192, 70, 24);
            this.buttonOrder.Click += new System.EventHandler(this.buttonOrder_Click);
            this.buttonAddPre.Name = "buttonAddPre";
            this.buttonAddPre.SetBounds(82, 192, 70, 24);
            this.buttonAddPre.Click += new System.EventHandler(this.buttonAddPre_Click);
            this.butConditionOrder.Name = "butConditionOrder";
            this.butConditionOrder.Text = "一键委托";
            this.butConditionOrder.SetBounds(158, 192, 70, 24);
            this.butConditionOrder.Click += new System.EventHandler(this.butConditionOrder_Click);
            // 
            // groupBoxGNCommodit -- 行情区（三档买卖、最新、涨跌停、成交量）
            // 
            this.groupBoxGNCommodit.Name = "groupBoxGNCommodit";
            this.groupBoxGNCommodit.Dock = DockStyle.Left;
            this.groupBoxGNCommodit.Width = 300;
            this.groupBoxGNCommodit.Controls.AddRange(new Control[] {
                this.labelGNInfo, this.labelS3, this.labelSP3, this.labelSV3, this.labelS2, this.labelSP2, this.labelSV2, this.labelS1, this.labelSP1, this.labelSV1,
                this.labelB1, this.labelBP1, this.labelBV1, this.labelB2, this.labelBP2, this.labelBV2, this.labelB3, this.labelBP3, this.labelBV3,
                this.labelLast, this.labelLastP, this.labelLimitUp, this.labelLimitUpV, this.labelLimitDown, this.labelLimitDownV,
                this.labelCount, this.labelCountV, this.labelPrevClearV, this.butKLine, this.butMinLine });
            this.labelGNInfo.Name = "labelGNInfo";
            this.labelGNInfo.SetBounds(6, 18, 288, 16);
            this.labelS3.Name = "labelS3";
            this.labelS3.Text = "卖三";
            this.labelS3.SetBounds(6, 40, 36, 16);
            this.labelSP3.Name = "labelSP3";
            this.labelSP3.SetBounds(44, 40, 60, 16);
            this.labelSV3.Name = "labelSV3";
            this.labelSV3.SetBounds(106, 40, 50, 16);
            this.labelS2.Name = "labelS2";
            this.labelS2.Text = "卖二";
            this.labelS2.SetBounds(6, 58, 36, 16);
            this.labelSP2.Name = "labelSP2";
            this.labelSP2.SetBounds(44, 58, 60, 16);
            this.labelSV2.Name = "labelSV2";
            this.labelSV2.SetBounds(106, 58, 50, 16);
            this.labelS1.Name = "labelS1";
            this.labelS1.Text = "卖一";
            this.labelS1.SetBounds(6, 76, 36, 16);
            this.labelSP1.Name = "labelSP1";
            this.labelSP1.SetBounds(44, 76, 60, 16);
            this.labelSV1.Name = "labelSV1";
            this.labelSV1.SetBounds(106, 76, 50, 16);
            this.labelB1.Name = "labelB1";
            this.labelB1.Text = "买一";
            this.labelB1.SetBounds(6, 100, 36, 16);
            this.labelBP1.Name = "labelBP1";
            this.labelBP1.SetBounds(44, 100, 60, 16);
            this.labelBV1.Name = "labelBV1";
            this.labelBV1.SetBounds(106, 100, 50, 16);
            this.labelB2.Name = "labelB2";
            this.labelB2.Text = "买二";
            this.labelB2.SetBounds(6, 118, 36, 16);
            this.labelBP2.Name = "labelBP2";
            this.labelBP2.SetBounds(44, 118, 60, 16);
            this.labelBV2.Name = "labelBV2";
            this.labelBV2.SetBounds(106, 118, 50, 16);
            this.labelB3.Name = "labelB3";
            this.labelB3.Text = "买三";
            this.labelB3.SetBounds(6, 136, 36, 16);
            this.labelBP3.Name = "labelBP3";
            this.labelBP3.SetBounds(44, 136, 60, 16);
            this.labelBV3.Name = "labelBV3";
            this.labelBV3.SetBounds(106, 136, 50, 16);
            this.labelLast.Name = "labelLast";
            this.labelLast.Text = "最新价";
            this.labelLast.SetBounds(164, 40, 56, 16);
            this.labelLastP.Name = "labelLastP";
            this.labelLastP.SetBounds(222, 40, 72, 16);
            this.labelLimitUp.Name = "labelLimitUp";
            this.labelLimitUp.Text = "涨停价";
            this.labelLimitUp.SetBounds(164, 58, 56, 16);
            this.labelLimitUpV.Name = "labelLimitUpV";
            this.labelLimitUpV.SetBounds(222, 58, 72, 16);
            this.labelLimitDown.Name = "labelLimitDown";
            this.labelLimitDown.Text = "跌停价";
            this.labelLimitDown.SetBounds(164, 76, 56, 16);
            this.labelLimitDownV.Name = "labelLimitDownV";
            this.labelLimitDownV.SetBounds(222, 76, 72, 16);
            this.labelCount.Name = "labelCount";
            this.labelCount.Text = "成交量";
            this.labelCount.SetBounds(164, 100, 56, 16);
            this.labelCountV.Name = "labelCountV";
            this.labelCountV.SetBounds(222, 100, 72, 16);
            this.labelPrevClearV.Name = "labelPrevClearV";
            this.labelPrevClearV.Visible = false;
            this.butKLine.Name = "butKLine";
            this.butKLine.SetBounds(164, 160, 60, 24);
            this.butKLine.Click += new System.EventHandler(this.butKLine_Click);
            this.butMinLine.Name = "butMinLine";
            this.butMinLine.SetBounds(230, 160, 60, 24);
            this.butMinLine.Click += new System.EventHandler(this.butMinLine_Click);
            // 
            // MessageInfo -- 查询中的提示，位置在 SetControlText 里定
            // 
            this.MessageInfo.Name = "MessageInfo";
            this.MessageInfo.BackColor = Color.LightYellow;
            this.MessageInfo.BorderStyle = BorderStyle.FixedSingle;
            this.MessageInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panelLock -- 锁定界面
            // 
            this.panelLock.Name = "panelLock";
            this.panelLock.BorderStyle = BorderStyle.FixedSingle;
            this.panelLock.Size = new Size(260, 100);
            this.panelLock.Controls.AddRange(new Control[] { this.labelPwdInfo, this.labelPwd, this.textBoxPwd, this.buttonUnLock });
            this.labelPwdInfo.Name = "labelPwdInfo";
            this.labelPwdInfo.Text = "界面已锁定，请输入密码解锁";
            this.labelPwdInfo.SetBounds(10, 10, 240, 16);
            this.labelPwd.Name = "labelPwd";
            this.labelPwd.Text = "密码：";
            this.labelPwd.SetBounds(10, 40, 44, 16);
            this.textBoxPwd.Name = "textBoxPwd";
            this.textBoxPwd.PasswordChar = '*';
            this.textBoxPwd.SetBounds(56, 36, 120, 20);
            this.buttonUnLock.Name = "buttonUnLock";
            this.buttonUnLock.Text = "解锁";
            this.buttonUnLock.SetBounds(182, 34, 64, 24);
            this.buttonUnLock.Click += new System.EventHandler(this.buttonUnLock_Click);
            // 
            // 定时器：tradeTime 每秒走时钟；timerSysTime、timerLock 见服务器时间与锁定
            // 
            this.tradeTime.Interval = 1000;
            this.tradeTime.Tick += new System.EventHandler(this.tradeTime_Tick);
            this.timerSysTime.Interval = 3000;
            this.timerSysTime.Tick += new System.EventHandler(this.timerSysTime_Tick);
            this.timerLock.Interval = 1000;
            this.timerLock.Tick += new System.EventHandler(this.timerLock_Tick);
            this.tradeTime.Tick += new System.EventHandler(this.tradeTime_Refresh);
            // 
            // MainForm
            // 
            this.Name = "MainForm";
            this.ClientSize = new Size(1024, 300);
            this.KeyPreview = true;
            this.StartPosition = FormStartPosition.Manual;
            this.Controls.Add(this.panelLock);
            this.Controls.Add(this.MessageInfo);
            this.Controls.Add(this.m_splitContainer);
            this.Controls.Add(this.statusInfo);
            this.Controls.Add(this.toolStrip);
            this.KeyUp += new KeyEventHandler(this.MainForm_KeyUp);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new FormClosedEventHandler(this.MainForm_FormClosed);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
