/*
 * Builds the sell-side trading window's startup appearance and handles its keyboard and tab
 * navigation. SetControlText loads localized captions and shows or hides controls from
 * Global.HTConfig, InitControlLayout stores control sizes into controlLayout and then calls
 * SetSkin, and SetFormSize and ResizeToScreenWidth fit the form to the screen. At run time,
 * MainForm_KeyUp and SetFocus move focus through the order fields, and
 * tabMain_SelectedIndexChanged reloads a query page only when its flag is set or the user has been
 * idle long enough. buttonOrder_Click checks the input, disables the order buttons, and fetches
 * commodity data on a thread-pool thread. That thread hands the result back to the UI thread
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.IO;
using System.Data;

using Microsoft.Win32;

using TradeClientAppSell.Library;

// 程序集ToolsLibrary的命名空间
using ToolsLibrary.util;

// 程序集TradeInterface的命名空间
using TradeInterface.Zenvovel.DataVO;


namespace TradeClientAppSell
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region 方法

        #region 修改界面上的控件 Text

        /// <summary>
        /// 方法 -- 修改界面上的控件 Text
        /// </summary>
        private void SetControlText()
        {
            Icon = (Icon)Global.M_ResourceManager.GetObject("Logo.ico");//窗口的图标

            // The help toolbar button is removed when the file named by the help provider is
            // missing. Otherwise, clicking it would have no help file to open.
            if (!File.Exists(helpProvider.HelpNamespace))
                toolStrip.Items.Remove(toolStripButtonHelp);//帮助

            //是否显示交易委托单;1-纸质委托1-纸质委托标签(待用)+(ExpertOrder)标签；2-非纸质委托+(ExpertOrder)标签；3-不显示交易单+(ExpertOrder)标签;
            if (Global.HTConfig.ContainsKey("BillType"))
            {
                // When BillType is absent the bill button is kept. It is removed only when the key
                // exists and its value is null, empty or "0".
                string billType = (string)Global.HTConfig["BillType"];
                if (billType == null || billType.Length == 0 || billType == "0")//正常委托
                {
                    toolStrip.Items.Remove(toolStripButtonBill);
                }
            }

            //一键委托线不显示
            if (Global.HTConfig.ContainsKey("ConditionOrder"))
            {
                string flag = (string)Global.HTConfig["ConditionOrder"];
                // The comparison uses ToLower, so "True" and "TRUE" also keep the button visible.
                // Any other value, or null, hides it. If the key is absent, the button keeps its
                // designer visibility.
                if (flag == null || flag.ToLower() != "true")
                {
                    butConditionOrder.Visible = false;
                }
            }

            buttonUnLock.BackgroundImage = (Image)Global.M_ResourceManager.GetObject("TradeImg_UnlockButton");

            // Every caption below is read from Global.M_ResourceManager by key. Several labels on
            // different pages share one key, such as TradeStr_CommodityCode and
            // TradeStr_TrancCode.
            TabPageF2.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF2");
            TabPageF3.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF3");
            TabPageF4.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF4");
            TabPageF5.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF5");
            TabPageF6.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF6");
            TabPageF8.Text = Global.M_ResourceManager.GetString("TradeStr_TabPageF8");

            groupBoxUnTrade.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxUnTrade");
            groupBoxTrade.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxTrade");

            //////////////////////////////////////////////////////////////////////////
            // TabPage2 -- 撤单
            groupBoxF2.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxF2");
            labelCommodityF2.Text = Global.M_ResourceManager.GetString("TradeStr_CommodityCode");
            labelTrancF2.Text = Global.M_ResourceManager.GetString("TradeStr_TrancCode");
            radioAllF2.Text = Global.M_ResourceManager.GetString("TradeStr_RadioAllF2");
            radioCancelF2.Text = Global.M_ResourceManager.GetString("TradeStr_RadioCancelF2");
            buttonSelF2.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonSelF2");
            buttonAllF2.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonAllF2");
            buttonCancelF2.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonCancelF2");

            //////////////////////////////////////////////////////////////////////////
            // TabPage3 -- 未成交委托
            groupBoxF3.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxF3");
            labelCommodityF3.Text = Global.M_ResourceManager.GetString("TradeStr_CommodityCode");
            labelTrancF3.Text = Global.M_ResourceManager.GetString("TradeStr_TrancCode");
            labelB_S.Text = Global.M_ResourceManager.GetString("TradeStr_LabelB_S");
            labelB_SF3.Text = Global.M_ResourceManager.GetString("TradeStr_LabelB_S");
            radioAllF3.Text = Global.M_ResourceManager.GetString("TradeStr_RadioAllF3");
            radioOF3.Text = Global.M_ResourceManager.GetString("TradeStr_radioOF3");
            radioLF3.Text = Global.M_ResourceManager.GetString("TradeStr_RadioLF3");
            buttonSelF3.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonSelF3");

            //////////////////////////////////////////////////////////////////////////
            // TabPage4 -- 查成交
            groupBoxF4.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxF4");
            labelCommodityF4.Text = Global.M_ResourceManager.GetString("TradeStr_CommodityCode");
            labelTrancF4.Text = Global.M_ResourceManager.GetString("TradeStr_TrancCode");
            buttonSelF4.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonSelF4");
            labelB_SF5.Text = Global.M_ResourceManager.GetString("TradeStr_LabelB_S");
            radioHdCollect.Text = Global.M_ResourceManager.GetString("TradeStr_RadioHdCollect");
            radioHdDetail.Text = Global.M_ResourceManager.GetString("TradeStr_RadioHdDetail");
            groupBoxMoney.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxMoney");
            buttonFundsTransfer.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonFundsTransfer");
            buttonSelFundsF4.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonSelFundsF4");

            //////////////////////////////////////////////////////////////////////////
            // TabPage5 -- 持仓查询
            groupBoxF7.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxF7");
            labelCommodityF6.Text = Global.M_ResourceManager.GetString("TradeStr_CommodityCode");
            labelTrancF6.Text = Global.M_ResourceManager.GetString("TradeStr_TrancCode");
            buttonSel.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonSel");
            selAll.Text = Global.M_ResourceManager.GetString("TradeStr_SelAll");
            btnTenCount.Text = Global.M_ResourceManager.GetString("TradeStr_btnTenCount");//十笔
            
            buttonOrder6.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonOrder6");
            buttonDel.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonDel");

            //////////////////////////////////////////////////////////////////////////
            // TabPage6 -- 委托
            groupBoxOrder.Text = Global.M_ResourceManager.GetString("TradeStr_GroupBoxOrderSell");
            labTrancCode.Text = Global.M_ResourceManager.GetString("TradeStr_TrancCode");
            labComCode.Text = Global.M_ResourceManager.GetString("TradeStr_CommodityCode");
            labelMarKet.Text = Global.M_ResourceManager.GetString("TradeStr_LabelMarKet");
            radioB.Text = Global.M_ResourceManager.GetString("TradeStr_RadioB");
            radioS.Text = Global.M_ResourceManager.GetString("TradeStr_RadioS");
            radioO.Text = Global.M_ResourceManager.GetString("TradeStr_RadioO");
            radioL.Text = Global.M_ResourceManager.GetString("TradeStr_RadioL");
            labPrice.Text = Global.M_ResourceManager.GetString("TradeStr_LabPrice");
            labQty.Text = Global.M_ResourceManager.GetString("TradeStr_LabQty");
            // This runs only when DisplaySwitch is present and Tools.StrToBool, with false as its
            // fallback, returns true. In that case the TradeStr_LabPrice text just assigned is
            // replaced by one of two alternatives chosen by IniData's AutoAddBSPQ, and the label
            // is drawn bold and dark orange.
            if (Global.HTConfig.ContainsKey("DisplaySwitch") && Tools.StrToBool((string)Global.HTConfig["DisplaySwitch"],false))
            {
                if (IniData.GetInstance().AutoAddBSPQ)
                {
                    labPrice.Text = Global.M_ResourceManager.GetString("TradeStr_LabPrice1");//买入价超过均价：
                }
                else
                {
                    labPrice.Text = Global.M_ResourceManager.GetString("TradeStr_LabPrice2");//买入价低于均价：
                }
                labPrice.Font = new Font("宋体", 10.5f, FontStyle.Bold);
                labPrice.ForeColor = Color.DarkOrange;
            }
            buttonOrder.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonOrder");
            buttonAddPre.Text = Global.M_ResourceManager.GetString("TradeStr_ButtonAddPre");
            butKLine.Text = Global.M_ResourceManager.GetString("TradeStr_ButKLine");
            butMinLine.Text = Global.M_ResourceManager.GetString("TradeStr_ButMinLine");

            //////////////////////////////////////////////////////////////////////////
            //ToolStrip按钮信息
            toolStripButtonOrder.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonOrder");
            toolStripButtonSet.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonSet");
            toolStripButtonMsg.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonMsg");
            toolStripButtonLock.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonLock");
            toolStripButtonHelp.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonHelp");
            toolStripButtonAbout.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonAbout");
            toolStripButtonExit.ToolTipText = Global.M_ResourceManager.GetString("TradeStr_toolStripButtonExit");
            // The close-mode radio captions come from Global.TimeFlagStrArr, not from the resource
            // manager. Index 0 goes to rbCloseT and index 1 to rbCloseH.
            rbCloseT.Text = Global.TimeFlagStrArr[0];
            rbCloseH.Text = Global.TimeFlagStrArr[1];

            user.Text = Global.M_ResourceManager.GetString("TradeStr_user");

            // This ticks the detail option on the trade query page as the default.
            radioTradeDetail.Checked = true;

            //配置Form的Text属性
            this.Text = (string)Global.HTConfig["Title"];
            // The user ID is appended to the caption loaded from TradeStr_user a few lines above.
            // The caption therefore has to be set before this line runs.
            user.Text += Global.UserID;
            tbTranc.Text = Global.FirmID;
            MessageInfo.Visible = false;
            MessageInfo.Size = new Size(200, 35);
            // The overlay is centred with extra offsets of 300 px horizontally and 100 px
            // vertically. For a 1024-wide form: (1024 - 200 - 300) / 2 = 262. Integer division
            // drops any remainder.
            MessageInfo.Left = (this.Width - MessageInfo.Width - 300) / 2;
            MessageInfo.Top = (this.Height - MessageInfo.Height - 100) / 2;

            // The lock panel is centred using the form size at this moment and starts hidden.
            panelLock.Left = (this.Width - panelLock.Width) / 2;
            panelLock.Top = (this.Height - panelLock.Height) / 2;
            panelLock.Visible = false;

            comboTranc.Focus();

            //清空标签；
            labelSpread.Text = "";
            labelLargestTN.Text = "";
            //屏蔽资金划转按钮；
            if ((string)Global.HTConfig["AddressTransfer"] == "")
            {
                // The check compares the value with "" only, so a null value leaves the transfer
                // button visible.
                buttonFundsTransfer.Visible = false;
            }
            //单方向模式，交易界面不显示交易商相关内容；再分区域，查询界面的交易商内容也要隐藏；
            if (Global.CustomerCount < 2)
            {
                // With fewer than two customers, every firm selector on the order page and on the
                // query pages is hidden. tbTranc then takes the width of comboCommodity to fill
                // the gap left by comboTranc.
                comboTranc.Visible = false;
                tbTranc.Size = new Size(comboCommodity.Width, 20);

                labelTrancF2.Visible = false;
                comboTrancF2.Visible = false;
                labelTrancF3.Visible = false;
                comboTrancF3.Visible = false;
                labelTrancF4.Visible = false;
                comboTrancF4.Visible = false;
                labelTrancF6.Visible = false;
                comTranc.Visible = false;

                //未成交B/S向前移动150个像素；
                labelB_SF3.Location = new Point(labelB_SF3.Location.X - 150, labelB_SF3.Location.Y);
                comboB_SF3.Location = new Point(comboB_SF3.Location.X - 150, comboB_SF3.Location.Y);
                //查成交B/S向前移动150个像素；
                labelB_SF5.Location = new Point(labelB_SF5.Location.X - 150, labelB_SF5.Location.Y);
                comboB_SF5.Location = new Point(comboB_SF5.Location.X - 150, comboB_SF5.Location.Y);


                //撤单查询按钮向前移动150个像素；
                groupBoxF2_1.Location = new Point(groupBoxF2_1.Location.X - 150, groupBoxF2_1.Location.Y);
                buttonSelF2.Location = new Point(buttonSelF2.Location.X - 150, buttonSelF2.Location.Y);
                buttonAllF2.Location = new Point(buttonAllF2.Location.X - 150, buttonAllF2.Location.Y);
                buttonCancelF2.Location = new Point(buttonCancelF2.Location.X - 150, buttonCancelF2.Location.Y);

                //未成交查询按钮向前移动169个像素；
                labelB_S.Location = new Point(labelB_S.Location.X - 169, labelB_S.Location.Y);
                comboB_S.Location = new Point(comboB_S.Location.X - 169, comboB_S.Location.Y);

                groupBoxF3_1.Location = new Point(groupBoxF3_1.Location.X - 169, groupBoxF3_1.Location.Y);
                buttonSelF3.Location = new Point(buttonSelF3.Location.X - 169, buttonSelF3.Location.Y);
            }

            //托盘图标
            Image imgInfoPic = (Image)Global.M_ResourceManager.GetObject("TradeImg_InfoPic");
            Image imgInfoClose = (Image)Global.M_ResourceManager.GetObject("TradeImg_InfoClose");

            // The notifier is configured only when both images exist in the resources. If either
            // is missing, it keeps whatever settings it already had.
            if (imgInfoPic != null && imgInfoClose != null)
            {
                Bitmap bitmap = new Bitmap(imgInfoPic);
                Bitmap bitmapC = new Bitmap(imgInfoClose);

                // Pure blue is passed as the colour argument for both bitmaps. The close image is
                // placed at (155, 88), and the title and content areas are fixed rectangles on the
                // background image.
                Notifier.SetBackgroundBitmap(bitmap, Color.FromArgb(0, 0, 255));
                Notifier.SetCloseBitmap(bitmapC, Color.FromArgb(0, 0, 255), new Point(155, 88));

                Notifier.TitleRectangle = new Rectangle(70, 100, 85, 22);
                Notifier.ContentRectangle = new Rectangle(20, 120, 200, 80);

                Notifier.AutoHide = true;
            }

            if (Global.HTConfig.ContainsKey("AutoScrollMinSize"))
            {
                string scrollSize = String.Empty;
                scrollSize = Global.HTConfig["AutoScrollMinSize"].ToString().Trim();
                // Tools.StrToInt receives 695 as its fallback. Only the width of Panel1's
                // AutoScrollMinSize changes; its existing height is kept.
                int autoscrollsize = Tools.StrToInt(scrollSize, 695);
                m_splitContainer.Panel1.AutoScrollMinSize = new Size(autoscrollsize, m_splitContainer.Panel1.AutoScrollMinSize.Height);

            }
        }

        #endregion

        #region 初始化用户和系统参数

        /// <summary>
        /// 初始化用户和系统参数
        /// </summary>
        private void InitControlLayout()
        {
            //获取左侧下单区域初始设置；
            controlLayout.groupBoxOrder_Width = groupBoxOrder.Width;
            // Each field here records a control's current width or left edge in controlLayout.
            // These values are captured before SetSkin is called at the end of this method.
            controlLayout.comboMarKet_Width = comboMarKet.Width;

            controlLayout.comboTranc_Width = comboTranc.Width;
            controlLayout.comboCommodity_Width = comboCommodity.Width;

            controlLayout.groupBoxB_S_Width = groupBoxB_S.Width;
            controlLayout.radioS_Left = radioS.Left;

            controlLayout.groupBoxO_L_Width = groupBoxO_L.Width;
            controlLayout.radioL_Left = radioL.Left;

            controlLayout.numericPrice_Width = numericPrice.Width;
            controlLayout.numericQty_Width = numericQty.Width;
            controlLayout.numericLPrice_Width = numericLPrice.Width;//条件指令 止损价

            controlLayout.buttonAddPre_Left = buttonAddPre.Left;

            controlLayout.groupBoxCloseMode_Width = gbCloseMode.Width;
            controlLayout.radioCloseH_Left = rbCloseH.Left;          

            controlLayout.groupBoxGNCommodit_Left = groupBoxGNCommodit.Left;
            controlLayout.groupBoxGNCommodit_Width = groupBoxGNCommodit.Width;

            controlLayout.butMinLine_Left = butMinLine.Left;
            // SkinImage is set through the type name ControlLayout, not through the controlLayout
            // instance used on the other lines.
            ControlLayout.SkinImage = (Image)Global.M_ResourceManager.GetObject("TradeImg_Skin1");

            //////////////////////////////////////////////////////////////////////////

            controlLayout.dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // This is the body cell style: right-aligned blue text with light-sky-blue selection
            // and no wrapping. The last Font argument is the GDI character set.
            controlLayout.dataGridViewCellStyle.BackColor = SystemColors.Window;
            controlLayout.dataGridViewCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            controlLayout.dataGridViewCellStyle.ForeColor = Color.Blue;
            controlLayout.dataGridViewCellStyle.SelectionBackColor = Color.LightSkyBlue;
            controlLayout.dataGridViewCellStyle.SelectionForeColor = SystemColors.ControlText;
            controlLayout.dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;

            // This is the header style: left-aligned text on light slate gray, with wrapping
            // allowed.
            controlLayout.columnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            controlLayout.columnHeadersDefaultCellStyle.BackColor = Color.LightSlateGray;
            controlLayout.columnHeadersDefaultCellStyle.Font = new Font("宋体", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            controlLayout.columnHeadersDefaultCellStyle.ForeColor = SystemColors.ActiveCaptionText;
            controlLayout.columnHeadersDefaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
            controlLayout.columnHeadersDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            controlLayout.columnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;

            // SetSkin runs last, so all values above are already in controlLayout when it reads
            // them.
            SetSkin();
        }

        #endregion

        #region 下单窗口的位置大小设置

        /// <summary>
        /// 下单窗口位置大小
        /// </summary>
        private void SetFormSize()
        {
            // The form spans the full screen width and one third of the screen height plus 46 px,
            // anchored to the bottom edge. For a height of 768: 768/3 = 256, +46 = 302 high,
            // placed at y = 768 - 256 - 46 = 466.
            Size = new Size(Global.screenWidth, Global.screenHight / 3 + 46);
            Location = new Point(0, Global.screenHight - Global.screenHight / 3 - 46);

            // The order group box and the box beside it are set to the full form height.
            groupBoxOrder.Height = Height;

            //买相关
            groupBoxGNCommodit.Height = Height;
        }

        #endregion

        #region 主窗口随分辨率改变，自动调整宽度

        /// <summary>
        /// 主窗口随分辨率改变，自动调整宽度
        /// </summary>
        private void ResizeToScreenWidth()
        {

            // The decimal division equals 1 only when the screen width is exactly 800. That case
            // scales the TabPageF6 controls.
            if (Convert.ToDecimal(Global.screenWidth) / Convert.ToDecimal(800) == 1)
            {
                // widthRatio is the ratio of tabMain's current width to the space left of groupBoxOrder.
                // It is taken before tabMain is resized, and every control on TabPageF6 is then
                // scaled by it. For example, 600/(800-200) = 1.0 leaves them unchanged.
                decimal widthRatio = Convert.ToDecimal(tabMain.Width) / Convert.ToDecimal(Global.screenWidth - groupBoxOrder.Width);
                // The order box is then placed directly to the right of tabMain at y = 1, and the
                // status text is made 5 px narrower than tabMain.
                tabMain.Width = Global.screenWidth - groupBoxOrder.Width - groupBoxGNCommodit.Width;

                info.Width = tabMain.Width - 5;

                groupBoxOrder.Location = new Point(tabMain.Width, 1);

                foreach (System.Windows.Forms.Control ctrlNew in this.TabPageF6.Controls)
                {
                    // Left and width are scaled by the same ratio and rounded by Convert.ToInt32.
                    // This is done for each direct child of TabPageF6; nested controls are not
                    // included.
                    ctrlNew.Left = Convert.ToInt32(ctrlNew.Left * widthRatio);
                    ctrlNew.Width = Convert.ToInt32(ctrlNew.Width * widthRatio);
                }
            }
            else
            {
                // At exactly 1024 px no adjustment is made.
                if (Convert.ToDecimal(Global.screenWidth) / Convert.ToDecimal(1024) == 1)
                {
                }
                else
                {
                    // For any width other than 800 or 1024, screenWidthFl stores the width
                    // relative to 1024. For example, 1280 gives 1.25.
                    screenWidthFl = Convert.ToDecimal(Global.screenWidth) / Convert.ToDecimal(1024);

                    tabMain.Width = Global.screenWidth - groupBoxOrder.Width - groupBoxGNCommodit.Width - 15;
                    // The status text gets the status strip width left after user, status and
                    // time, minus a 22 px margin.
                    info.Width = statusInfo.Width - user.Width - status.Width - time.Width - 22;
                }
            }
        }

        #endregion

        #region 生成表、列信息的Schema文件

        /// <summary>
        /// 生成表、列信息的Schema文件
        /// </summary>
        private void writeXsd()
        {
            // Each XML data object writes its own schema. The three calls are independent of one
            // another.
            XmlCommodity.WriteXmlSchema();
            XmlTransactions.WriteXmlSchema();
            XmlPreDelegate.WriteXmlSchema();
        }

        #endregion

        #region 操作状态栏显示文字信息

        /// <summary>
        /// 操作状态栏显示文字信息
        /// </summary>
        private void EnableControls(bool enable, string messageInfo)
        {
            // The text is stored in messageInfomation and on the label whichever way enable goes.
            // The overlay is visible only while enable is false, i.e. while the controls are meant
            // to be disabled.
            messageInfomation = messageInfo;
            MessageInfo.Text = messageInfo;
            MessageInfo.BringToFront();
            MessageInfo.Visible = !enable;
        }

        #endregion

        #region 状态栏显示

        /// <summary>
        /// 状态栏显示
        /// </summary>
        private void FillInfoText(string infoMessage, Color color, bool display)
        {
            // When display is false the call does nothing, leaving the previous text and colour in
            // place. Otherwise the message is prefixed with "信息提示：".
            if (display)
            {
                info.ForeColor = color;
                info.Text = "信息提示：" + infoMessage;
            }
        }

        #endregion

        #region 线程调用前判断是否已经创建窗口句柄

        /// <summary>
        /// 线程调用前先判断是否已经创建窗口句柄
        /// </summary>
        private void HandleCreated()
        {
            // This polls every 100 ms until the form's window handle exists. Control.Invoke
            // requires a created handle, so worker code calls this before invoking onto the form.
            while (!IsHandleCreated)
            {
                Thread.Sleep(100);
            }
        }

        #endregion

        #endregion

        #region 事件

        #region 主窗口按键事件

        /// <summary>
        /// Handles shortcut keys on key release: F2 to F8 pick a tab, 1 and 2 choose within the
        /// focused radio pair, and Enter moves focus along the order fields.
        /// </summary>
        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // buttonClick is set by buttonOrder_Click. The first KeyUp after an order click is
            // swallowed and clears the flag, so it does not also run the key handling below, and
            // displayInfo stays unchanged for that key.
            if (buttonClick)
            {
                buttonClick = false;
                return;
            }

            if (e.KeyCode == Keys.F2)//撤单查询
            {
                // Each function key selects the tab whose index is the F-number minus 2. F2
                // selects 0 and F8 selects 6.
                tabMain.SelectedIndex = 0;
            }
            else if (e.KeyCode == Keys.F3)//未成交委托
            {
                tabMain.SelectedIndex = 1;
            }
            else if (e.KeyCode == Keys.F4)//查成交
            {
                tabMain.SelectedIndex = 2;
            }
            else if (e.KeyCode == Keys.F5)//持仓查询
            {
                tabMain.SelectedIndex = 3;
            }
            else if (e.KeyCode == Keys.F6)//资金查询
            {
                tabMain.SelectedIndex = 4;
            }
            else if (e.KeyCode == Keys.F7)//预撤单查询
            {
                tabMain.SelectedIndex = 5;
            }
            else if (e.KeyCode == Keys.F8)//交易商信息查询
            {
                tabMain.SelectedIndex = 6;
            }
            else if (e.KeyCode == Keys.D1 || e.KeyCode == Keys.NumPad1)//1，小键盘1
            {
                // The three checks are independent. Whichever pair holds focus, buy/sell,
                // open/close or the close mode, gets its first option ticked.
                if (radioB.Focused || radioS.Focused)
                {
                    radioB.Checked = true;
                }
                if (radioO.Focused || radioL.Focused)
                {
                    radioO.Checked = true;
                }
                if (rbCloseT.Focused || rbCloseH.Focused)
                {
                    rbCloseT.Checked = true;
                }
            }
            else if (e.KeyCode == Keys.D2 || e.KeyCode == Keys.NumPad2)//2，小键盘2
            {
                // This mirrors the key-1 branch but ticks the second option of the focused pair.
                if (radioB.Focused || radioS.Focused)
                {
                    radioS.Checked = true;
                }
                if (radioO.Focused || radioL.Focused)
                {
                    radioL.Checked = true;
                }
                if (rbCloseT.Focused || rbCloseH.Focused)
                {
                    rbCloseH.Checked = true;
                }
            }
            else if (e.KeyValue == 13)//Enter
            {
                if (comboCommodity.Focused)
                {
                    radioB.Focus();
                }
                else if (radioB.Focused || radioS.Focused)
                {
                    numericPrice.Focus();
                }
                else if (numericPrice.Focused)
                {
                    numericQty.Focus();
                }
                else if (numericQty.Focused)
                {
                    buttonOrder.Focus();
                }
                else if (buttonOrder.Focused || buttonAddPre.Focused)
                {
                    comboCommodity.Focus();
                }
            }
            // This line is reached for any key except the swallowed one after an order click.
            displayInfo = true;
        }

        #endregion

        #region 方向键切换光标

        /// <summary>
        /// 方向键切换光标；
        /// </summary>
        /// <param name="e">按下的键</param>
        private void SetFocus(Keys e)
        {
            // Arrow-key navigation over the same order fields. Left and Right move only within the
            // buy/sell pair and between the order and add buttons. Up and Down walk the same loop
            // as Enter, in opposite directions.
            if (e == Keys.Right)
            {
                if (radioB.Focused)
                {
                    radioS.Focus();
                    // Each branch returns immediately, so one key press moves focus by exactly one
                    // step.
                    return;
                }
                if (buttonOrder.Focused)
                {
                    buttonAddPre.Focus();
                    return;
                }
            }
            else if (e == Keys.Left)
            {
                if (radioS.Focused)
                {
                    radioB.Focus();
                    return;
                }
                if (buttonAddPre.Focused)
                {
                    buttonOrder.Focus();
                    return;
                }
            }
            else if (e == Keys.Up)
            {
                if (comboCommodity.Focused)
                {
                    // Up from the commodity box wraps around to the order button, closing the
                    // loop.
                    buttonOrder.Focus();
                    return;
                }
                if (buttonOrder.Focused || buttonAddPre.Focused)
                {
                    numericQty.Focus();
                    return;
                }
                if (numericQty.Focused)
                {
                    numericPrice.Focus();
                    return;
                }
                if (numericPrice.Focused)
                {
                    radioB.Focus();
                    return;
                }
                if (radioB.Focused || radioS.Focused)
                {
                    comboCommodity.Focus();
                    return;
                }
            }
            else if (e == Keys.Down)
            {
                // Down follows the same order as the Enter key in MainForm_KeyUp.
                if (comboCommodity.Focused)
                {
                    radioB.Focus();
                    return;
                }
                if (radioB.Focused || radioS.Focused)
                {
                    numericPrice.Focus();
                    return;
                }
                if (numericPrice.Focused)
                {
                    numericQty.Focus();
                    return;
                }
                if (numericQty.Focused)
                {
                    buttonOrder.Focus();
                    return;
                }
                if (buttonOrder.Focused || buttonAddPre.Focused)
                {
                    comboCommodity.Focus();
                    return;
                }
            }
        }

        #endregion

        #region 当处于Gird视图状态是阻止跳转到其它TAB

        private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // While the form shows the wait cursor, any tab change is cancelled. The user
            // therefore cannot switch pages until the cursor is reset.
            if (this.Cursor == Cursors.WaitCursor)
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region 切换当前的MoudelInfo选项卡

        /// <summary>
        /// 切换当前的MoudelInfo选项卡
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pages 0 to 4 reload when their flag is set or when IdleOnMoudel exceeds
            // MaxIdleOnMoudel, with 5 as the fallback given to Tools.StrToInt. An idle count of 6
            // against a limit of 5 reloads; 5 does not.
            int index = tabMain.SelectedIndex;//第几个MoudelInfo选项卡
            switch (index)
            {
                case 0://撤单查询
                    // The flag is cleared right after the load call, so the next visit reloads
                    // only if something sets the flag again or the idle limit is passed.
                    if (DelegateFlag || IdleOnMoudel > Tools.StrToInt((string)Global.HTConfig["MaxIdleOnMoudel"], 5))
                    {
                        DelegateLoad();
                        DelegateFlag = false;
                    }
                    break;
                case 1://未成交委托
                    if (QueryOrderInfoFlag || IdleOnMoudel > Tools.StrToInt((string)Global.HTConfig["MaxIdleOnMoudel"], 5))
                    {
                        QueryOrderInfoLoad();
                        QueryOrderInfoFlag = false;
                    }
                    break;
                case 2://查成交
                    if (QueryTradeInfoFlag || IdleOnMoudel > Tools.StrToInt((string)Global.HTConfig["MaxIdleOnMoudel"], 5))
                    {
                        QueryTradeInfoLoad();
                        QueryTradeInfoFlag = false;
                    }
                    break;
                case 3://持仓查询
                    if (QueryHoldingInfoFlag || IdleOnMoudel > Tools.StrToInt((string)Global.HTConfig["MaxIdleOnMoudel"], 5))
                    {
                        QueryHoldingInfoLoad();
                        QueryHoldingInfoFlag = false;
                    }
                    break;
                case 4://资金查询
                    if (QueryFundsInfoFlag || IdleOnMoudel > Tools.StrToInt((string)Global.HTConfig["MaxIdleOnMoudel"], 5))
                    {
                        QueryFundsInfoLoad();
                        QueryFundsInfoFlag = false;
                    }
                    break;
                case 5://预撤单查询
                    // The pre-cancel and firm-info pages ignore the idle count and reload only
                    // when their own flag is set.
                    if (PreDelegateFlag)
                    {
                        PreDelegateLoad();
                        PreDelegateFlag = false;
                    }
                    break;
                case 6://交易商交易信息查询
                    if (InvestorFlag)
                    {
                        InvestorInfoLoad();
                        InvestorFlag = false;
                    }
                    break;
            }
            // The idle count is reset after every tab change, whether or not a reload happened.
            IdleOnMoudel = 0;
        }

        #endregion

        #region 下单

        /// <summary>
        /// 在这里只是得到委托的商品品种的 ID；
        /// </summary>
        private void buttonOrder_Click(object sender, EventArgs e)
        {
            #region 下单时间限制
            // CheckOrderByTime decides from orderDateTime and isFirstClick whether enough time has
            // passed for another order. isFirstClick is cleared once the first check passes.
            if (CheckOrderByTime.CheckOrderTime(orderDateTime, isFirstClick))
            {
                isFirstClick = false;
                // Only emptiness is checked here. An empty price is reported in labelLargestTN,
                // and an empty quantity is reported in a message box. Focus goes to the field that
                // is empty.
                if (numericPrice.Text.Length > 0 && numericQty.Text.Length > 0)
                {
                    // All four order entry points are disabled before the background lookup
                    // starts. This method does not re-enable them.
                    buttonOrder.Enabled = false;

                    buttonOrder6.Enabled = false;
                    toolStripButtonOrder.Enabled = false;
                    toolStripButtonBill.Enabled = false;

                    buttonClick = true;

                    WaitCallback myCallback = new WaitCallback(ThreadO_CommodityInfo);
                    // The commodity ID is taken from the combo text on the UI thread.
                    // ThreadO_CommodityInfo then runs on a thread-pool thread with that ID as its
                    // argument.
                    ThreadPool.QueueUserWorkItem(myCallback, GetCommodityID(comboCommodity.Text));
                }
                else
                {
                    if (numericPrice.Text.Length <= 0)
                    {
                        labelLargestTN.ForeColor = Global.ErrorColor;
                        labelLargestTN.Text = "请输入正确的价格区间";
                        numericPrice.Focus();
                    }
                    else
                    {
                        MessageBox.Show("请输入数量！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        numericQty.Focus();
                    }
                }
            }
            else
            {
                MessageBox.Show("操作过频！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            #endregion

        }

        /// <summary>
        /// Runs on a thread-pool thread. It looks up the commodity, then calls ButOrderComm on the
        /// UI thread through Invoke, which blocks this thread until the call finishes.
        /// </summary>
        private void ThreadO_CommodityInfo(Object o)
        {
            //商品信息；
            TradeInterface.Zenvovel.DataVO.CommodityInfo commodityInfo = GetCommodityInfo((string)o);
            // When the lookup returns null, a new empty CommodityInfo is passed instead.
            // ButOrderComm therefore runs in both cases and never receives null.
            if (commodityInfo != null)
            {
                //交易商 （买入 卖出）
                butOrderComm = new Order_CommdityInfoCallback(ButOrderComm);
                this.Invoke(butOrderComm, new object[] { commodityInfo });
            }
            else
            {
                butOrderComm = new Order_CommdityInfoCallback(ButOrderComm);
                this.Invoke(butOrderComm, new object[] { new TradeInterface.Zenvovel.DataVO.CommodityInfo() });
            }
        }
        #endregion

        #endregion
    }
}
