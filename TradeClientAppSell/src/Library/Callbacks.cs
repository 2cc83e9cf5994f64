/*
 * Declares callback signatures only; each hands a single value to the receiving code: a DataSet,
 * an array of them, a CommodityInfo, or one or many ResponseVO results.
 */
using System.Data;
using TradeInterface.Zenvovel.DataVO;

namespace TradeClientAppSell.Library
{
    // 工作线程取得数据后，通过 Invoke 回到界面线程的委托
    public delegate void StringObjCallback(object obj);
    public delegate void DateSetCallback(DataSet dataSet);
    public delegate void DateSetArrCallback(DataSet[] dataSetArr);
    public delegate void PreOrder_CommdityInfoCallback(CommodityInfo commodityInfo);
    public delegate void Order_CommdityInfoCallback(CommodityInfo commodityInfo);
    public delegate void CommdityInfoCallback(CommodityInfo commodityInfo);
    /// <summary>
    /// Carries two long counts, tradeNum and times, next to the commodity, so one call delivers
    /// both the record and its quantity figures.
    /// </summary>
    public delegate void NumericQtyInfoCallback(CommodityInfo commodityInfo, long tradeNum, long times);
    public delegate void RFGetCommoityCallback(CommodityInfo commodityInfo);
    public delegate void ResponseVOCallback(ResponseVO responseVO);
    public delegate void ResponseVOArrCallback(ResponseVO[] responseVOArr);
}
