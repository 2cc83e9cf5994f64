/*
 * Checks order input, builds an order request from the trading form's controls, asks the user to
 * confirm if configured to, then sends it to the server. The order is sent on a thread-pool
 * thread, and the reply is marshalled back to the UI thread with Invoke. Pre-placed orders take a
 * similar path but are saved to the local XML store rather than sent. Every rejection path
 * re-enables the four order buttons. Also covered: the one-second clock tick, throttled tab
 * refreshes, background quantity estimates tagged with a counter so stale replies are dropped,
 * price filling on a side switch, and market selection.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ToolsLibrary.util;
using TradeClientAppSell.Library;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region 交易模块下委托单
		#region 点击“价格+”
		/// <summary>
		/// Checks run in this order: the commodity exists, the price is on the tick grid, the
		/// quantity is positive, and the quantity is a multiple of MinQty. The first check that
		/// fails reports the error, focuses the offending control, re-enables the order buttons and
		/// returns. A null commodityInfo goes straight to the final else branch.
		/// </summary>
		private void ButOrderComm(CommodityInfo commodityInfo)
		{
			if (commodityInfo != null)
			{
				if (!(CheckCommodity(GetCommodityID(comboCommodity.Text))))
				{
					this.FillInfoText("输入的藏品不存在！", Global.ErrorColor, true);
					displayInfo = false;
					buttonOrder.Enabled = true;
					buttonOrder6.Enabled = true;
					toolStripButtonOrder.Enabled = true;
					toolStripButtonBill.Enabled = true;
					comboCommodity.Focus();
					return;
				}

                // Price and tick are scaled by 100000 to whole numbers before the remainder test.
                // With Spread 0.05, a price of 12.35 gives 1235000 % 5000 = 0 and passes, while
                // 12.33 gives 3000 and is rejected. The test is skipped while numericLPrice is
                // shown.
                if ((Convert.ToInt64(numericPrice.Value * 100000)) % (Convert.ToInt64((decimal)commodityInfo.Spread * 100000)) != 0
                    && !numericLPrice.Visible)
				{
					this.FillInfoText("价格不符合要求！藏品价格最小变动价位为【" + commodityInfo.Spread + "】", Global.ErrorColor, true);
					displayInfo = false;
					buttonOrder.Enabled = true;
					buttonOrder6.Enabled = true;
					toolStripButtonOrder.Enabled = true;
					toolStripButtonBill.Enabled = true;
					numericPrice.Focus();
					return;
				}
				if (numericQty.Value <= 0)
				{
					this.FillInfoText("数量不能为０！", Global.ErrorColor, true);
					displayInfo = false;
					buttonOrder.Enabled = true;
					buttonOrder6.Enabled = true;
					toolStripButtonOrder.Enabled = true;
					toolStripButtonBill.Enabled = true;
					numericQty.Focus();
					return;
				}


				// With MinQty 10, a quantity of 30 passes, but 25 leaves a remainder of 5 and is
				// rejected. This is the only check here that also pops up a MessageBox.
				if (Convert.ToInt32(numericQty.Value) % commodityInfo.MinQty != 0)
				{
					MessageBox.Show("数量不符合要求！藏品最小变动数量为【" + commodityInfo.MinQty + "】");
					this.FillInfoText("数量不符合要求！藏品最小变动数量为【" + commodityInfo.MinQty + "】", Global.ErrorColor, true);
					displayInfo = false;
					buttonOrder.Enabled = true;
					buttonOrder6.Enabled = true;
					toolStripButtonOrder.Enabled = true;
					toolStripButtonBill.Enabled = true;
					numericQty.Focus();
					return;
				}

				//保存为静态变量，供线程数据处理用
				orderDateTime = DateTime.Now;
				//提交Order
				OrderRequestVO orderRequestVO = new OrderRequestVO();

				orderRequestVO.UserID = Global.UserID;
				// The customer code is the two text fields joined with no separator.
				orderRequestVO.CustomerID = tbTranc.Text + comboTranc.Text;
				orderRequestVO.MarketID = marketID;
				// BuySell is coded 1 for buy and 2 for sell. The same values later index
				// Global.BuySellStrArr in the confirmation text.
				if (radioB.Checked)
				{
					orderRequestVO.BuySell = 1;
				}
				else if (radioS.Checked)
				{
					orderRequestVO.BuySell = 2;
				}
				orderRequestVO.CommodityID = GetCommodityID(comboCommodity.Text);
				// The price is rounded to the control's own DecimalPlaces before it becomes a
				// double, so the request carries the value the user sees.
				orderRequestVO.Price = Convert.ToDouble(Math.Round(numericPrice.Value, numericPrice.DecimalPlaces));
				orderRequestVO.Quantity = Convert.ToInt32(numericQty.Value);
				if (radioO.Checked)
				{
					orderRequestVO.SettleBasis = 1;
				}
				else if (radioL.Checked)
				{
					orderRequestVO.SettleBasis = 2;
					// Closing orders (SettleBasis 2) take their close mode from the ini setting.
					// Under mode 2 the request stays at CloseMode 2 with TimeFlag 1 only when
					// rbCloseT is checked; otherwise it drops back to CloseMode 1. Mode 3 also
					// sends the value from numericLPrice.
					if (IniData.GetInstance().CloseMode == 2)
					{
						#region 平仓
						orderRequestVO.CloseMode = 2;
						if (rbCloseT.Checked)
						{
							orderRequestVO.TimeFlag = 1;
						}							
						else
						{
							orderRequestVO.CloseMode = 1;
						}
                        #endregion
					}
					else if (IniData.GetInstance().CloseMode == 3)
					{
						//多品种
						orderRequestVO.CloseMode = 3;
						orderRequestVO.LPrice = Convert.ToDouble(numericLPrice.Value);
					}
					else
					{
						orderRequestVO.CloseMode = 1;
					}
				}
				orderRequestVO.BillType = 0;

				string showMsg = string.Empty;
				showMsg = "藏品代码：" + orderRequestVO.CommodityID + "\r\n藏品价格：" + orderRequestVO.Price + "   藏品数量:" + orderRequestVO.Quantity
					+ "\r\n买卖方式：" + Global.BuySellStrArr[orderRequestVO.BuySell] + "   \r\n　　　确定下委托单吗？";
				// With ShowDialog off the order goes out without confirmation. Cancelling the
				// dialog re-enables the buttons and sends nothing.
				if (IniData.GetInstance().ShowDialog)
				{
					MessageForm msgForm = new MessageForm("委托单信息", showMsg, MessageForm.MsgType.YesNo);
					if (radioB.Checked)
						msgForm.ForeColor = Color.Red;
					else
						msgForm.ForeColor = Color.Green;
					msgForm.Owner = this;
					msgForm.ShowDialog();
					msgForm.Dispose();
					if (msgForm.isOK)
					{
						Order(orderRequestVO);
					}
					else
					{
						buttonOrder.Enabled = true;
						buttonOrder6.Enabled = true;
						toolStripButtonOrder.Enabled = true;
						toolStripButtonBill.Enabled = true;
						return;
					}
				}
				else
					Order(orderRequestVO);
			}
			else
			{
				MessageBox.Show("输入的藏品不存在！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.FillInfoText("输入的藏品不存在！", Global.ErrorColor, true);
				displayInfo = false;
				buttonOrder.Enabled = true;
				buttonOrder6.Enabled = true;
				toolStripButtonOrder.Enabled = true;
				toolStripButtonBill.Enabled = true;
				comboCommodity.Focus();
				return;
			}
		}
		#endregion

		//下单线程
		private void Order(OrderRequestVO orderRequestVO)
		{
			#region 当日藏品价格包含当前报价，弹出对话框提醒
			// GetOppInfo runs first on the UI thread because it may open a modal dialog. The
			// request is queued only when it returns true. The WaitCallback binds to the
			// Order(object) overload, since that delegate takes an object parameter.
			if (this.GetOppInfo(orderRequestVO))
			{
				WriteLog.WriteMsg("下单线程提交，等待程序处理");
				WaitCallback callBack = new WaitCallback(Order);
				ThreadPool.QueueUserWorkItem(callBack, orderRequestVO);
			}
			#endregion
		}

		#region 当日藏品申报价格查询,弹出对话框提醒
		public bool GetOppInfo(OrderRequestVO orderRequestVO)
		{
			#region 服务器未配置功能，跳过检查
			// The result starts as true, so the order goes ahead whenever the check is switched
			// off, nothing crosses, or the server returns no counterparties.
			bool result = true;
			if (Tools.StrToBool((string)Global.HTConfig["OppInfoQuery"], true))
			{
				bool flag = false;
				// A buy crosses when its price is at or above sPrice, and a sell crosses when its
				// price is at or below bPrice. A zero quote counts as no quote. Example: buying at
				// 10.5 against sPrice 10.4 sets the flag.
				if (orderRequestVO.BuySell == 1)
				{
					if (orderRequestVO.Price >= this.sPrice && this.sPrice != 0)
					{
						flag = true;
					}
				}
				else if (orderRequestVO.BuySell == 2)
				{
					if (orderRequestVO.Price <= this.bPrice && this.bPrice != 0)
					{
						flag = true;
					}
				}
				if (flag)
				{
					#region 提示错误
					OppInfoQueryRequestVO oppInfoQueryRequestVO = new OppInfoQueryRequestVO();
					oppInfoQueryRequestVO.UserID = orderRequestVO.UserID;
					oppInfoQueryRequestVO.CommodityID = orderRequestVO.CommodityID;
					oppInfoQueryRequestVO.BuySell = orderRequestVO.BuySell;
					oppInfoQueryRequestVO.Price = orderRequestVO.Price;
					oppInfoQueryRequestVO.Quantity = orderRequestVO.Quantity;
					// Only when the order would cross is the server asked which counterparties
					// would match it, using the same user, commodity, side, price and quantity.
					OppInfoQueryResponseVO oppInfoQueryResponseVO = Global.TradeLibrary.OppInfoQuery(oppInfoQueryRequestVO);
					if (oppInfoQueryResponseVO != null && oppInfoQueryResponseVO.oppInfoList != null && oppInfoQueryResponseVO.oppInfoList.Count > 0)
					{
						string showMsg = string.Empty;
						string oppInfo = "对方会员代码：";
						bool oppInfoFlag = false;
						// Only entries with a non-empty Code are listed. The label is chosen from
						// the first entry: Type 2 switches it to the trader-code wording, and
						// later codes are appended after commas.
						for (int i = 0; i < oppInfoQueryResponseVO.oppInfoList.Count; i++)
						{
							if (oppInfoQueryResponseVO.oppInfoList[i].Code.Length > 0)
							{
								oppInfoFlag = true;
								if (i == 0)
								{
									if (oppInfoQueryResponseVO.oppInfoList[i].Type == 2)
									{
										oppInfo = "对方交易商代码：";
									}
									oppInfo += oppInfoQueryResponseVO.oppInfoList[i].Code;
								}
								else
								{
									oppInfo += "," + oppInfoQueryResponseVO.oppInfoList[i].Code;
								}
							}
						}

						if (oppInfoFlag)
						{
							showMsg = "藏品代码：" + orderRequestVO.CommodityID + "\r\n藏品价格：" + orderRequestVO.Price + "   藏品数量:" + orderRequestVO.Quantity
							+ "\r\n买卖方式：" + Global.BuySellStrArr[orderRequestVO.BuySell] + "\r\n" + oppInfo + "   \r\n　　　确定成交吗？";
							MessageForm msgForm = new MessageForm("成交确认", showMsg, MessageForm.MsgType.YesNo);
							if (oppInfoQueryRequestVO.BuySell == 1)
								msgForm.ForeColor = Color.Red;
							else
								msgForm.ForeColor = Color.Green;
							msgForm.Owner = this;
							msgForm.ShowDialog();
							msgForm.Dispose();
							// Declining here returns false, so Order never queues the request, and
							// the buttons are re-enabled because no reply will arrive to do it.
							if (!msgForm.isOK)
							{
								result = false;
								buttonOrder.Enabled = true;
								buttonOrder6.Enabled = true;
								toolStripButtonOrder.Enabled = true;
								toolStripButtonBill.Enabled = true;
							}
						}
                        #endregion
					}
				}
			}
			#endregion
			return result;
		}
		#endregion
		//下单
		private void Order(object _orderRequestVO)
		{
			// This runs on a thread-pool thread. dataProcess.Order waits for the server, and the
			// reply is handed to OrderMessage on the UI thread through Invoke.
			OrderRequestVO orderRequestVO = (OrderRequestVO)_orderRequestVO;//线程入口参数需要object类型
			ResponseVO responseVO = dataProcess.Order(orderRequestVO);
			ResponseVOCallback responseVOCallback = new ResponseVOCallback(OrderMessage);
			this.HandleCreated();
			this.Invoke(responseVOCallback, new object[] { responseVO });
		}
		//显示下单信息
		private void OrderMessage(ResponseVO responseVO)
		{
            // OrderMessage runs on the UI thread after every submission. The price is cleared
            // unless the price label shows the TradeStr_LabPrice1 resource text. Quantity and the
            // second price are always cleared, and the buttons are re-enabled before the result is
            // reported.
            if (labPrice.Text != Global.M_ResourceManager.GetString("TradeStr_LabPrice1"))
			{
				numericPrice.Value = 0;
			}
			numericQty.Value = 0;
			numericLPrice.Value = 0;
			labelLargestTN.Text = "";
			buttonOrder.Enabled = true;
			buttonOrder6.Enabled = true;
			toolStripButtonOrder.Enabled = true;
			toolStripButtonBill.Enabled = true;
			if (comboTranc.Visible)
				comboTranc.Focus();
			else
				comboCommodity.Focus();
			//委托成功
			if (responseVO.RetCode == 0)
			{
				//委托成功，更新最新委托表
				this.FillInfoText("成功委托", Global.RightColor, this.displayInfo);
				this.refreshFlag = true;
				return;
			}

			if (IniData.GetInstance().FailShowDialog)
			{
				//委托失败，提示信息
				MessageBox.Show(responseVO.RetMessage, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else
			{
				this.FillInfoText(responseVO.RetMessage, Global.ErrorColor, this.displayInfo);
			}
		}
		#region 添加预埋单
		//添加预埋单	
		private void buttonAddPre_Click(object sender, System.EventArgs e)
		{
			// Only the presence of text is checked here. The commodity is looked up on a
			// thread-pool thread, and all real validation happens in ThPreOrder back on the UI
			// thread.
			if (numericPrice.Text.Length > 0 && numericQty.Text.Length > 0)
			{
				buttonClick = true;
				//保存为静态变量，供线程数据处理用
				WaitCallback callBack = new WaitCallback(ThreadPO_CommodityInfo);
				ThreadPool.QueueUserWorkItem(callBack, GetCommodityID(comboCommodity.Text));
			}
			else
			{
				if (numericPrice.Text.Length <= 0)
				{
					this.labelLargestTN.ForeColor = Global.ErrorColor;
					this.labelLargestTN.Text = "请输入正确的价格区间";
					numericPrice.Focus();
				}
				else
				{
					MessageBox.Show("请输入数量！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					numericQty.Focus();
				}
			}
		}
		//线程获取当前合约详细信息
		private void ThreadPO_CommodityInfo(object o)
		{
			// Both branches invoke ThPreOrder on the UI thread. A failed lookup is passed on as
			// null and is not dropped.
			CommodityInfo commodityinfo = this.GetCommodityInfo((string)o);
			if (commodityinfo != null)
			{
				preorder_commodityInfo = new PreOrder_CommdityInfoCallback(ThPreOrder);
				this.HandleCreated();
				this.Invoke(preorder_commodityInfo, new object[] { commodityinfo });
				return;
			}
			else
			{
				preorder_commodityInfo = new PreOrder_CommdityInfoCallback(ThPreOrder);
				this.HandleCreated();
				// A missing commodity is passed on as null, so ThPreOrder reports that it does not exist.
				this.Invoke(preorder_commodityInfo, new object[] { null });
				return;
			}
		}
		private void ThPreOrder(CommodityInfo commodityInfo)
		{
			if (commodityInfo != null)
			{
				// A pre-placed order is checked in this order: price within the SpreadDown to
				// SpreadUp band, tick grid, positive quantity, commodity exists, and MinQty
				// multiple. Unlike the live order path, the tick test is not skipped when
				// numericLPrice is shown, and the order buttons are not touched.
				if (numericPrice.Value > (decimal)commodityInfo.SpreadUp || numericPrice.Value < (decimal)commodityInfo.SpreadDown)
				{
					this.FillInfoText("价格不符合要求！应在" + commodityInfo.SpreadDown + "与" + commodityInfo.SpreadUp + "之间！", Global.ErrorColor, true);
					displayInfo = false;
					numericPrice.Focus();
					return;
				}
				if ((Convert.ToInt64(numericPrice.Value * 100000)) % (Convert.ToInt64((decimal)commodityInfo.Spread * 100000)) != 0)
				{
					this.FillInfoText("价格不符合要求！藏品价格最小变动价位为【" + commodityInfo.Spread + "】", Global.ErrorColor, true);
					displayInfo = false;
					numericPrice.Focus();
					return;
				}
				else if (numericQty.Value <= 0)
				{
					this.FillInfoText("数量不能为０！", Global.ErrorColor, true);
					displayInfo = false;
					numericQty.Focus();
					return;
				}
				else if (!(CheckCommodity(GetCommodityID(comboCommodity.Text))))
				{
					this.FillInfoText("输入的藏品不存在！", Global.ErrorColor, true);
					displayInfo = false;
					comboCommodity.Focus();
					return;
				}
				else if (Convert.ToInt32(numericQty.Value) % commodityInfo.MinQty != 0)
				{
					MessageBox.Show("数量不符合要求！藏品最小变动数量为【" + commodityInfo.MinQty + "】");
					this.FillInfoText("最小数量变动为:" + commodityInfo.MinQty + "的整数倍", Global.ErrorColor, displayInfo);
					numericQty.Focus();
					return;
				}
				else
				{
					string[] Columns = { "ID", "TransactionsCode", "commodityCode", "CommodityName", "B_S", "O_L", "price", "qty", "MarKet", "LPrice", "TodayPosition", "CloseMode", "TimeFlag" };
					// The new ID is one more than the counter held in the first cell of
					// dsPreDelegate's second table; a counter of 7 gives ID 8. The counter is
					// written to the XML store before the row is built.
					int IDCount = int.Parse(dsPreDelegate.Tables[1].Rows[0][0].ToString()) + 1;
					XmlPreDelegate.UpdateXmlCounter(IDCount);//更新XML数据库
					string ID = IDCount.ToString();
					string TransactionsCode = tbTranc.Text + comboTranc.Text;
					string commodityCode = GetCommodityID(comboCommodity.Text);

					// The display name comes from dataProcess.ht_CommodityInfo keyed by the
					// commodity code.
					string CommodityName = dataProcess.ht_CommodityInfo[commodityCode].ToString();
					short B_S = 1;
					if (radioB.Checked)
						B_S = 1;
					else
						B_S = 2;

					short O_L = 1;
					if (radioO.Checked)
						O_L = 1;
					else
						O_L = 2;

					string price = numericPrice.Value.ToString(), qty = numericQty.Value.ToString(), LPrice = numericLPrice.Value.ToString();
					string TodayPosition = string.Empty;
					string CloseMode = string.Empty;
					string TimeFlag = string.Empty;
					// For opening orders, TodayPosition, CloseMode and TimeFlag stay empty
					// strings. For closing orders, CloseMode follows the same ini-driven rules as
					// the live order path, and the position text is taken from TimeFlagStrArr or
					// CloseModeStrArr.
					if (radioL.Checked)
					{
						if (IniData.GetInstance().CloseMode == 2)
						{
							CloseMode = "2";
							if (this.rbCloseT.Checked)
							{
								TimeFlag = "1";
								TodayPosition = Global.TimeFlagStrArr[0];
							}
							else
							{
								TodayPosition = Global.TimeFlagStrArr[1];
								CloseMode = "1";
							}
						}
						else if (IniData.GetInstance().CloseMode == 3)
						{
							CloseMode = "3";
							TodayPosition = Global.CloseModeStrArr[2];
						}
						else
						{
							CloseMode = "1";
							TodayPosition = Global.CloseModeStrArr[0];
						}
					}
					// Values must stay in step with Columns position by position. Side and settle
					// basis are stored as display strings from the Global arrays, not as their
					// numeric codes.
					string[] ColumnValue = { ID, TransactionsCode, commodityCode, CommodityName, Global.BuySellStrArr[B_S], Global.SettleBasisStrArr[O_L], price, qty, marketID, LPrice, TodayPosition, CloseMode, TimeFlag };
					string showMsg = string.Empty;
					showMsg = "藏品代码：" + GetCommodityID(comboCommodity.Text) + "\r\n藏品价格：" + numericPrice.Text + "   藏品数量:" + numericQty.Text
						+ "\r\n买卖方式：" + Global.BuySellStrArr[B_S] + "\r\n　　　确定下预埋委托单吗？";
					if (IniData.GetInstance().ShowDialog)
					{
						MessageForm msgForm = new MessageForm("委托单信息", showMsg, MessageForm.MsgType.YesNo);
						if (radioB.Checked)
							msgForm.ForeColor = Color.Red;
						else
							msgForm.ForeColor = Color.Green;
						msgForm.Owner = this;
						msgForm.ShowDialog();
						msgForm.Dispose();
						if (msgForm.isOK)
						{
							AddEmbeddedOrder(Columns, ColumnValue);
						}
					}
					else
						AddEmbeddedOrder(Columns, ColumnValue);
				}
			}
			else
			{
				MessageBox.Show("输入的藏品不存在！", "错误提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.FillInfoText("输入的藏品不存在！", Global.ErrorColor, true);
				displayInfo = false;
				comboCommodity.Focus();
				return;
			}
		}
		/***
		 * 添加预埋委托
		 */
		private void AddEmbeddedOrder(string[] Columns, string[] ColumnValue)
		{
			// The XML writer reports success by returning the literal string "true"; any other
			// return value is shown as an error. The inputs are cleared and the grid refreshed
			// whether or not the write succeeded.
			string retMsg = XmlPreDelegate.WriteXmlByDataSet(Columns, ColumnValue);
			if (retMsg.Equals("true"))
			{
				this.FillInfoText("添加预埋委托成功！", Global.RightColor, this.displayInfo);
			}
			else
			{
				this.FillInfoText(retMsg, Global.ErrorColor, this.displayInfo);
			}
			numericPrice.Value = 0;
			numericQty.Value = 0;
			numericLPrice.Value = 0;
			dgPreDelegateRefresh();
			if (comboTranc.Visible)
				comboTranc.Focus();
			else
				comboCommodity.Focus();
		}
		#endregion 添加预埋单

		#region 客户代码和价格区间过滤
		/**
		 * 客户代码只能输入数字
		*/
		private void comboTranc_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Character 8 is backspace, so only digits and backspace reach the control.
			if (!(Char.IsDigit(e.KeyChar) || e.KeyChar == 8))
			{
				e.Handled = true;
			}
		}
		#endregion

		#region 系统服务器时间
		/****
		 * 时钟计时
		 * ***/
		private void tradeTime_Tick(object sender, EventArgs e)
		{
			// The idle counters go up once per tick, and ToolStripMenuItem_Click compares
			// IdleRefreshButton against its threshold. While a broadcast is pending the icon
			// changes on alternate ticks. On even ticks it changes only when DisplayBroadcast is
			// false.
			IdleOnMoudel++;
			IdleRefreshButton++;
			if (Global.broadcastFlag)
			{
				if (broadcastCount % 2 == 0)
				{
					if (!Tools.StrToBool((string)Global.HTConfig["DisplayBroadcast"], false))
						toolStripButtonMsg.Image = (Image)Global.M_ResourceManager.GetObject("TradeImg_UBCGlobal");
				}
				else
					toolStripButtonMsg.Image = (Image)Global.M_ResourceManager.GetObject("TradeImg_userbroadcast");
				broadcastCount++;

			}
			//遵照服务器时间发送的交易消息时间自增
			// The clock shown is the last server time advanced locally by one second per tick, not
			// the local machine clock.
			Global.ServerTime = Global.ServerTime + new TimeSpan(0, 0, 1);
			time.Text = Global.ServerTime.ToLongTimeString();

			//处理状态栏消息
			if (this.MessageInfo.Visible)
			{
				// The status message grows by one dot per tick for seven ticks. On the eighth tick
				// it resets to messageInfomation and the counter returns to 0.
				MeInfoNum++;
				if (MeInfoNum % 8 != 0)
				{
					MessageInfo.Text += ".";
				}
				else
				{
					MessageInfo.Text = messageInfomation;
					MeInfoNum = 0;
				}
			}
		}
		#endregion

		#region 刷新当前界面查询
		private void ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// A refresh runs only after more than MaxIdleRefreshButton ticks since the last one (5
			// is passed as the fallback to the config read), or when called with a null EventArgs.
			// Tabs 0 to 4 reload unconditionally, while tabs 5 and 6 reload only when their dirty
			// flag is set. The idle counter is then reset.
			if (IdleRefreshButton > (Tools.StrToInt((string)Global.HTConfig["MaxIdleRefreshButton"], 5)) || e == null)
			{
				int selectid = tabMain.SelectedIndex;
				switch (selectid)
				{
					case 0:
						DelegateLoad();
						DelegateFlag = false;
						break;
					case 1:
						QueryOrderInfoLoad();
						QueryOrderInfoFlag = false;
						break;
					case 2:
						QueryTradeInfoLoad();
						QueryTradeInfoFlag = false;
						break;
					case 3:
						QueryHoldingInfoLoad();
						QueryHoldingInfoFlag = false;
						break;
					case 4:
						QueryFundsInfoLoad();
						QueryFundsInfoFlag = false;
						break;
					case 5:
						if (PreDelegateFlag)
						{
							PreDelegateLoad();
							PreDelegateFlag = false;
						}
						break;
					case 6:
						if (InvestorFlag)
						{
							InvestorInfoLoad();
							InvestorFlag = false;
						}
						break;
				}
				this.IdleRefreshButton = 0;
			}
		}
		#endregion

		#region 根据回车搜索藏品
		//线程获取藏品行情数据
		private void Thread_RFGetCommoity(object o)
		{
			// The commodity data is fetched on the worker thread and passed to th_RFGetCommoity
			// through Invoke. That handler has an empty body.
			CommodityInfo commodityInfo = dataProcess.QueryCommodityInfo(marketID, (string)o);
			rfgetcommodity = new RFGetCommoityCallback(th_RFGetCommoity);
			this.Invoke(rfgetcommodity, new object[] { commodityInfo });
		}
		//线程在GUI中的显示
		private void th_RFGetCommoity(CommodityInfo commodityInfo)
		{
		}
		#endregion

		#region 价格和入场资金数量的控制
		private void numericPrice_ValueChanged(object sender, EventArgs e)
		{
		}
		//强制到达最大数量
		//根据键盘上的数字键，强制不入场资金小数点
		private void numericPrice_KeyUp(object sender, KeyEventArgs e)
		{
			// This logic applies only when the price has no decimal places. Values at or over
			// Maximum are clamped. Digit keys have key codes 48 to 57 and keypad digits 96 to 105,
			// so KeyValue % 48 gives the digit typed; when it equals the whole value, the caret
			// moves to the end of the text.
			if (numericPrice.DecimalPlaces == 0)
			{
				if (numericPrice.Value >= numericPrice.Maximum)
				{
					numericPrice.Value = numericPrice.Maximum;
					e.Handled = true;
				}
				#region 处理小键盘
				if (e.KeyCode == Keys.Decimal)
				{
					numericPrice.Select(numericPrice.Value.ToString().Length, 0);
					e.Handled = true;
				}
				#endregion
				if ((e.KeyValue % 48) == numericPrice.Value)
				{
					numericPrice.Select(numericPrice.Value.ToString().Length, 0);
				}
			}
		}
		private void numericQty_KeyUp(object sender, KeyEventArgs e)
		{
			// The quantity box gets the same clamp and caret handling as the price box.
			if (numericQty.Value >= numericQty.Maximum)
			{
				numericQty.Value = numericQty.Maximum;
				e.Handled = true;
			}
			if ((e.KeyValue % 48) == numericQty.Value)
			{
				numericQty.Select(numericQty.Value.ToString().Length, 0);
			}
		}
		#endregion

		#region 计算价格和数量的可交易量
		private void numericQty_Enter(object sender, EventArgs e)
		{
			try
			{
				// Each entry into the quantity box bumps querytimes, and the new value travels
				// with the request as Times. NumericQtyInfo shows a result only if querytimes
				// still matches, so a reply from an earlier entry that arrives late is ignored.
				// The unboxing cast in Qty requires querytimes to be a long.
				querytimes++;
			}
			catch (Exception)
			{
				querytimes = 0;
			}
			numericQty.Select(0, numericQty.Value.ToString().Length);
			labelLargestTN.ForeColor = Global.LightColor;
			short B_SType = 1;//买卖标志
			if (radioS.Checked)
				B_SType = 2;
			short O_LType = 1;//成交类型
			if (radioL.Checked)
			{
				O_LType = 2;
				labelLargestTN.Text = "参考可转让量：--";
			}
			else
			{
				labelLargestTN.Text = "参考可订立量：--";
			}
			// The control values are copied into the Hashtable on the UI thread so that Qty can
			// work from them on a pool thread.
			Hashtable ht = new Hashtable();
			ht.Add("Commodity", GetCommodityID(comboCommodity.Text));
			ht.Add("B_SType", B_SType);
			ht.Add("O_LType", O_LType);
			ht.Add("numericPrice", Convert.ToDouble(numericPrice.Value));
			ht.Add("labelPrevClearV", Convert.ToInt32(ToDecimal(labelPrevClearV.Text)));
			ht.Add("tbTranc_comboTranc", tbTranc.Text + comboTranc.Text);
			ht.Add("Times", querytimes);
			WaitCallback callBack = new WaitCallback(Qty);
			ThreadPool.QueueUserWorkItem(callBack, ht);
		}
		private void Qty(object o)
		{
			int TradeNum = 0;
			Hashtable ht = (Hashtable)o;

			long ltimes = (long)ht["Times"];
			CommodityInfo commodityInfo = this.GetCommodityInfo((string)ht["Commodity"]);
			if (commodityInfo == null)
			{
				return;
			}
			// The largest tradable quantity is calculated only when the price is within the band,
			// or when numericLPrice is shown. Otherwise TradeNum stays 0, but the result is still
			// posted so the label can report the price error.
			if (Convert.ToDouble(ht["numericPrice"]) <= commodityInfo.SpreadUp && Convert.ToDouble(ht["numericPrice"]) >= commodityInfo.SpreadDown || numericLPrice.Visible == true)
			{
				//查合约表C品种以及选择择的价格
				TradeNum = dataProcess.CalculatLargestTradeNum(commodityInfo, Convert.ToDouble(ht["numericPrice"]), Convert.ToInt16(ht["B_SType"]), Convert.ToInt16(ht["O_LType"]),
					Convert.ToInt32(ht["labelPrevClearV"]), this.marketID, ht["tbTranc_comboTranc"].ToString());
			}
			numericQtyInfo = new NumericQtyInfoCallback(NumericQtyInfo);
			this.HandleCreated();
			this.Invoke(numericQtyInfo, new object[] { commodityInfo, TradeNum, ltimes });
		}
		/// <summary>
		/// The price is rounded to two decimals before the band check. For closing orders, an
		/// out-of-band error is shown only when the price label is not TradeStr_LabPrice1 and
		/// numericLPrice is hidden. Opening orders always report it.
		/// </summary>
		private void NumericQtyInfo(CommodityInfo commodityInfo, long TradeNum, long ltimes)
		{
			if (commodityInfo != null)
			{
				if (radioL.Checked)
				{
					if (numericPrice.Text.Length > 0)
					{
						if (Convert.ToDouble(Math.Round(numericPrice.Value, 2)) <= commodityInfo.SpreadUp && Convert.ToDouble(Math.Round(numericPrice.Value, 2)) >= commodityInfo.SpreadDown
                            || numericLPrice.Visible)
						{
							if (ltimes == querytimes)
							{
								this.labelLargestTN.ForeColor = Global.LightColor;
								this.labelLargestTN.Text = "参考可卖量：" + TradeNum.ToString();
							}
						}
                        else if (labPrice.Text != Global.M_ResourceManager.GetString("TradeStr_LabPrice1") && !numericLPrice.Visible)
						{
							this.labelLargestTN.ForeColor = Global.ErrorColor;
							this.labelLargestTN.Text = "请输入正确的价格区间";
							numericPrice.Focus();
						}
					}
					else
					{
						this.labelLargestTN.ForeColor = Global.ErrorColor;
						this.labelLargestTN.Text = "请输入价格";
						numericPrice.Focus();
					}
				}
				else
				{
					if (numericPrice.Text.Length > 0)
					{
						if (Convert.ToDouble(Math.Round(numericPrice.Value, 2)) <= commodityInfo.SpreadUp && Convert.ToDouble(Math.Round(numericPrice.Value, 2)) >= commodityInfo.SpreadDown)
						{
							this.labelLargestTN.ForeColor = Global.LightColor;
							if (ltimes == querytimes)
							{
								this.labelLargestTN.Text = "参考可买量：" + TradeNum.ToString();
							}
						}
						else
						{
							this.labelLargestTN.ForeColor = Global.ErrorColor;
							this.labelLargestTN.Text = "请输入正确的价格区间";
							numericPrice.Focus();
						}
					}
					else
					{
						this.labelLargestTN.ForeColor = Global.ErrorColor;
						this.labelLargestTN.Text = "请输入正确的价格区间";
						numericPrice.Focus();
					}
				}
				// A MinQty of 0 suppresses the commodity info line.
				if (commodityInfo.MinQty != 0)
				{
					string info = "藏品名称：" + commodityInfo.CommodityName +
					"   藏品最小变动数量为【" + commodityInfo.MinQty + "】";
					this.FillInfoText(info, Global.RightColor, this.displayInfo);
				}
			}
		}
		#endregion
		#region 买卖方向切换时更新价格
		private void radioB_CheckedChanged(object sender, System.EventArgs e)
		{
			// isAutoPrice is a one-shot request. The next side change fills the price from the
			// opposite quote (sPrice when buying, bPrice when selling) and then clears the flag.
			if (this.isAutoPrice)
			{
				if (radioB.Checked)
				{
					numericPrice.Value = (decimal)sPrice;
				}
				else
				{
					numericPrice.Value = (decimal)bPrice;
				}
				this.isAutoPrice = false;
			}
			#region 自动添加申报价格的改变在此统一处理
			//如果双击竞价未设置且当前竞价未开启也返回
            if (!IniData.GetInstance().SetDoubleClick && labPrice.Text == Global.M_ResourceManager.GetString("TradeStr_LabPrice2"))
				return;
			// With AutoAddBSPQ on, every side switch replaces the price with the opposite quote,
			// using the same mapping as above.
			if (IniData.GetInstance().AutoAddBSPQ)
			{
				if (radioB.Checked)
				{
					numericPrice.Value = (decimal)sPrice;
				}
				else
				{
					numericPrice.Value = (decimal)bPrice;
				}
			}
			#endregion
		}
		#endregion
		#region 市场切换
		private void comboMarKet_SelectedIndexChanged(object sender, EventArgs e)
		{
			// marketID is updated even during loading. The commodity list and the order view are
			// rebuilt only once LoadFlag is false.
			marketID = GetCurrentMarKetID();
			if (!LoadFlag)
			{
				comboCommodityRefresh();
				DelegateRefresh();
			}
		}
		/// <summary>
		/// 获取当前的市场代码，选择全部或只有一个市场时返回空字符串
		/// </summary>
		/// <returns></returns>
		internal string GetCurrentMarKetID()
		{
			string marketid = string.Empty;
			if (this.comboMarKet.Text.Equals("全部"))
			{
			}
			else
			{
				if (Global.MarketHT.Count > 1)
				{
					marketid = this.comboMarKet.SelectedValue.ToString();
				}
			}
			return marketid;
		}
		#endregion
		#endregion
	}
}
