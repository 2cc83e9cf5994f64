/*
 * Order dialog with one more row for a trigger price, filled from the request's Price and copied
 * into LPrice on confirm.
 */
using System;
using System.Windows.Forms;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 条件（一键）委托窗体：委托带触发价格（LPrice）
    /// </summary>
    public class ConditionOrder : FormOrder
    {
        private NumericUpDown numericLPrice = new NumericUpDown { DecimalPlaces = 2, Maximum = 99999999 };

        public ConditionOrder(OrderRequestVO orderRequest) : base(orderRequest)
        {
            Text = "条件委托";
            // NumericUpDown throws if the price falls outside its 0 to 99999999 range.
            numericLPrice.Value = (decimal)orderRequest.Price;
            AddRow("触发价格：", numericLPrice);
        }

        protected override void SetOrder()
        {
            // The base fills the shared fields; only LPrice is added here.
            base.SetOrder();
            OrderRequest.LPrice = Convert.ToDouble(numericLPrice.Value);
        }
    }
}
