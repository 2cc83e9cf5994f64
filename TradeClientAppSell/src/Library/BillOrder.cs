/*
 * Order dialog that also stamps the request with the BillType from the Trade configuration.
 */
using ToolsLibrary.util;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 交易单窗体：委托的单据类型为配置中的 BillType
    /// </summary>
    public class BillOrder : FormOrder
    {
        public BillOrder(OrderRequestVO orderRequest) : base(orderRequest)
        {
            Text = "交易单";
            // Set after the base constructor has built the rows, so BillType is never shown or
            // editable in the dialog.
            orderRequest.BillType = Tools.StrToInt((string)Global.HTConfig["BillType"], 0);
        }
    }
}
