/*
 * Column layouts for the client's grids. The ItemInfo constructor loads ItemInfo.xml and picks the
 * child node named after the runtime class, so each empty subclass gets its own layout with no
 * code of its own. Supporting a new grid means adding a subclass and a matching node. The file is
 * parsed again each time an instance is constructed.
 */
using System.Collections;
using System.Xml;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 一列（一项）的显示设置
    /// </summary>
    public class ColItemInfo
    {
        /// <summary>显示的名称</summary>
        public string name;
        /// <summary>宽度</summary>
        public int width;
        /// <summary>显示格式</summary>
        public string format;
        /// <summary>1 为可点列头排序</summary>
        public int sortID;
    }

    /// <summary>
    /// 一个表格（列表）的列定义，读自列定义文件 ItemInfo.xml 中与类同名的节点：
    /// m_strItems 为显示的列（分组用 | 分隔，项用 ; 分隔），m_htItemInfo 为列名 -> ColItemInfo
    /// </summary>
    public class ItemInfo
    {
        public string m_strItems;
        public Hashtable m_htItemInfo = new Hashtable();

        public ItemInfo()
        {
            // A relative path, so it resolves against the current working directory.
            XmlDocument doc = new XmlDocument();
            doc.Load("ItemInfo.xml");
            // GetType().Name is the subclass name, so HoldingItemInfo selects the HoldingItemInfo
            // node; with no such node, node is null and the next line throws
            // NullReferenceException.
            XmlElement node = (XmlElement)doc.DocumentElement.SelectSingleNode(GetType().Name);
            // Stored raw; splitting into groups on | and items on ; is left to callers.
            m_strItems = node.GetAttribute("Items");
            foreach (XmlElement item in node.SelectNodes("Item"))
            {
                ColItemInfo colItemInfo = new ColItemInfo();
                colItemInfo.name = item.GetAttribute("Name");
                // int.Parse throws FormatException when Width or SortID is absent or not an
                // integer, and the whole construction fails.
                colItemInfo.width = int.Parse(item.GetAttribute("Width"));
                colItemInfo.format = item.GetAttribute("Format");
                colItemInfo.sortID = int.Parse(item.GetAttribute("SortID"));
                // Indexer assignment overwrites, so a repeated Key keeps the settings of its last
                // Item.
                m_htItemInfo[item.GetAttribute("Key")] = colItemInfo;
            }
        }
    }

    /// <summary>撤单（全部委托）</summary>
    public class AllOrderItemInfo : ItemInfo { }
    /// <summary>未成交委托</summary>
    public class OrderItemInfo : ItemInfo { }
    /// <summary>已成交委托</summary>
    public class TradeOrderItemInfo : ItemInfo { }
    /// <summary>成交明细</summary>
    public class TradeItemInfo : ItemInfo { }
    /// <summary>成交汇总</summary>
    public class TradeSumItemInfo : ItemInfo { }
    /// <summary>持仓汇总</summary>
    public class HoldingItemInfo : ItemInfo { }
    /// <summary>持仓明细</summary>
    public class HoldingDetailItemInfo : ItemInfo { }
    /// <summary>资金</summary>
    public class FundsItemInfo : ItemInfo { }
    /// <summary>投资人信息</summary>
    public class InvestorItemInfo : ItemInfo { }
    /// <summary>藏品</summary>
    public class CommodityItemInfo : ItemInfo { }
    /// <summary>预埋委托</summary>
    public class PreOrderItemInfo : ItemInfo { }
}
