/*
 * Modal order dialog built around one OrderRequestVO: the constructor copies the request into
 * radios and number boxes, AddRow stacks labelled rows and grows the form, and the OK click calls
 * the virtual SetOrder to write the controls back into the same request object. Subclasses add
 * rows in their own constructors after this one has run and override SetOrder to copy extra
 * fields. The caller reads OrderRequest after ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 下单窗体：委托按下单区的藏品、交易代码和各项填好，确定后由主窗体按下单区的流程提交
    /// </summary>
    public class FormOrder : Form
    {
        /// <summary>要提交的委托</summary>
        public OrderRequestVO OrderRequest;

        /// <summary>
        /// Each radio pair sits in its own Panel, so buy/sell and open/transfer are separate
        /// mutual-exclusion groups; the second radio of each pair is offset 64 px to the right.
        /// </summary>
        private RadioButton radioB = new RadioButton { Text = "买入", Width = 60 };
        private RadioButton radioS = new RadioButton { Text = "卖出", Location = new Point(64, 0), Width = 60 };
        private RadioButton radioO = new RadioButton { Text = "订立", Width = 60 };
        private RadioButton radioL = new RadioButton { Text = "转让", Location = new Point(64, 0), Width = 60 };
        /// <summary>
        /// Range 0 to 99999999; assigning a request value outside it in the constructor throws.
        /// </summary>
        private NumericUpDown numericPrice = new NumericUpDown { DecimalPlaces = 2, Maximum = 99999999 };
        private NumericUpDown numericQty = new NumericUpDown { Maximum = 99999999 };

        public FormOrder(OrderRequestVO orderRequest)
        {
            OrderRequest = orderRequest;
            Text = "委托下单";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Starting height 60 reserves the bottom band for the buttons; AddRow places every row
            // above it.
            ClientSize = new Size(260, 60);

            // Any BuySell other than 2, including 0, shows as buy; SettleBasis likewise shows as
            // open unless it is 2.
            radioB.Checked = orderRequest.BuySell != 2;
            radioS.Checked = orderRequest.BuySell == 2;
            radioO.Checked = orderRequest.SettleBasis != 2;
            radioL.Checked = orderRequest.SettleBasis == 2;
            numericPrice.Value = (decimal)orderRequest.Price;
            numericQty.Value = orderRequest.Quantity;
            AddRow("藏品代码：", new Label { Text = orderRequest.CommodityID });
            AddRow("买卖：", new Panel { Controls = { radioB, radioS } });
            AddRow("订立/转让：", new Panel { Controls = { radioO, radioL } });
            AddRow("价格：", numericPrice);
            AddRow("数量：", numericQty);

            // Anchored to the bottom so rows a subclass adds later push the buttons down: after
            // the five rows here the height is 200 and the buttons sit at 164; ConditionOrder's
            // extra row makes it 228 and moves them to 192.
            Button buttonOK = new Button { Text = "下单", Location = new Point(60, ClientSize.Height - 36), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            // SetOrder runs in the Click handler before the OK result closes the form; Enter
            // reaches it too through AcceptButton.
            buttonOK.Click += delegate { SetOrder(); };
            Button buttonCancel = new Button { Text = "取消", Location = new Point(140, ClientSize.Height - 36), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>
        /// 加一行：名称和输入控件，窗体随之加高
        /// </summary>
        protected void AddRow(string name, Control control)
        {
            // Each row takes the slot 48 px above the current bottom, then the form grows by 28:
            // the first row lands at 12 and the height becomes 88, the second at 40, and so on.
            int top = ClientSize.Height - 48;
            Controls.Add(new Label { Text = name, Location = new Point(12, top + 4), Width = 80 });
            control.Location = new Point(96, top);
            control.Size = new Size(150, 22);
            Controls.Add(control);
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + 28);
        }

        /// <summary>
        /// 把界面上的各项填入委托
        /// </summary>
        protected virtual void SetOrder()
        {
            OrderRequest.BuySell = (short)(radioB.Checked ? 1 : 2);
            OrderRequest.SettleBasis = (short)(radioO.Checked ? 1 : 2);
            // CloseMode follows the same open/transfer radio: 0 when opening, 1 when transferring.
            OrderRequest.CloseMode = (short)(radioO.Checked ? 0 : 1);
            OrderRequest.Price = Convert.ToDouble(numericPrice.Value);
            OrderRequest.Quantity = Convert.ToInt64(numericQty.Value);
        }
    }
}
