/*
 * Holds the initial widths and left offsets of order-panel controls plus two grid cell styles,
 * kept per instance so a skin change can lay the controls out again from them; SkinImage alone is
 * static and shared by all instances.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 下单区域控件的初始宽度和位置、表格的样式、皮肤图片，换皮肤时按这些值排列控件
    /// </summary>
    public class ControlLayout
    {
        public static Image SkinImage;

        /// <summary>
        /// Plain public fields that start at 0; nothing in this class fills, reads or checks them.
        /// </summary>
        public int groupBoxOrder_Width;
        public int comboMarKet_Width;
        public int comboTranc_Width;
        public int comboCommodity_Width;
        public int groupBoxB_S_Width;
        public int radioS_Left;
        public int groupBoxO_L_Width;
        public int radioL_Left;
        public int numericPrice_Width;
        public int numericQty_Width;
        public int numericLPrice_Width;
        public int buttonAddPre_Left;
        public int groupBoxCloseMode_Width;
        public int radioCloseH_Left;
        public int groupBoxGNCommodit_Left;
        public int groupBoxGNCommodit_Width;
        public int butMinLine_Left;

        /// <summary>表格单元格样式</summary>
        public DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
        /// <summary>表格列头样式</summary>
        public DataGridViewCellStyle columnHeadersDefaultCellStyle = new DataGridViewCellStyle();
    }
}
