namespace TradeClientAppBuy
{
    partial class TradeOppoentFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbTradeNO;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.Label lbCommodityID;
        private System.Windows.Forms.Label lbCommdityName;
        private System.Windows.Forms.Label lbBuySell;
        private System.Windows.Forms.Label lbTradePrice;
        private System.Windows.Forms.Label lbNumber;
        private System.Windows.Forms.Label lbTransferPL;
        private System.Windows.Forms.Label lbTransferPrice;
        private System.Windows.Forms.Label lbFee;
        private System.Windows.Forms.Label lbOpponentID;
        private System.Windows.Forms.Label lbOpponentName;
        private System.Windows.Forms.Label lbTradeNOOne;
        private System.Windows.Forms.Label lbCommodityIDOne;
        private System.Windows.Forms.Label lbCommdityNameOne;
        private System.Windows.Forms.Label lbTradePriceOne;
        private System.Windows.Forms.Label lbTransferPLOne;
        private System.Windows.Forms.Label lbOpponentIDOne;
        private System.Windows.Forms.Label lbTimeOne;
        private System.Windows.Forms.Label lbFeeOne;
        private System.Windows.Forms.Label lbNumberOne;
        private System.Windows.Forms.Label lbBuySellOne;
        private System.Windows.Forms.Label lbTransferPriceOne;
        private System.Windows.Forms.Label lbOpponentNameOne;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbTradeNO = new System.Windows.Forms.Label();
            this.lbTime = new System.Windows.Forms.Label();
            this.lbCommodityID = new System.Windows.Forms.Label();
            this.lbCommdityName = new System.Windows.Forms.Label();
            this.lbBuySell = new System.Windows.Forms.Label();
            this.lbTradePrice = new System.Windows.Forms.Label();
            this.lbNumber = new System.Windows.Forms.Label();
            this.lbTransferPL = new System.Windows.Forms.Label();
            this.lbTransferPrice = new System.Windows.Forms.Label();
            this.lbFee = new System.Windows.Forms.Label();
            this.lbOpponentID = new System.Windows.Forms.Label();
            this.lbOpponentName = new System.Windows.Forms.Label();
            this.lbTradeNOOne = new System.Windows.Forms.Label();
            this.lbCommodityIDOne = new System.Windows.Forms.Label();
            this.lbCommdityNameOne = new System.Windows.Forms.Label();
            this.lbTradePriceOne = new System.Windows.Forms.Label();
            this.lbTransferPLOne = new System.Windows.Forms.Label();
            this.lbOpponentIDOne = new System.Windows.Forms.Label();
            this.lbTimeOne = new System.Windows.Forms.Label();
            this.lbFeeOne = new System.Windows.Forms.Label();
            this.lbNumberOne = new System.Windows.Forms.Label();
            this.lbBuySellOne = new System.Windows.Forms.Label();
            this.lbTransferPriceOne = new System.Windows.Forms.Label();
            this.lbOpponentNameOne = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbTradeNO
            // 
            this.lbTradeNO.AutoSize = true;
            this.lbTradeNO.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTradeNO.Location = new System.Drawing.Point(12, 21);
            this.lbTradeNO.Name = "lbTradeNO";
            this.lbTradeNO.Size = new System.Drawing.Size(77, 14);
            this.lbTradeNO.TabIndex = 0;
            this.lbTradeNO.Text = "成交单号：";
            // 
            // lbTime
            // 
            this.lbTime.AutoSize = true;
            this.lbTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTime.Location = new System.Drawing.Point(235, 21);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(49, 14);
            this.lbTime.TabIndex = 1;
            this.lbTime.Text = "时间：";
            // 
            // lbCommodityID
            // 
            this.lbCommodityID.AutoSize = true;
            this.lbCommodityID.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCommodityID.Location = new System.Drawing.Point(12, 65);
            this.lbCommodityID.Name = "lbCommodityID";
            this.lbCommodityID.Size = new System.Drawing.Size(77, 14);
            this.lbCommodityID.TabIndex = 2;
            this.lbCommodityID.Text = "藏品代码：";
            // 
            // lbCommdityName
            // 
            this.lbCommdityName.AutoSize = true;
            this.lbCommdityName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCommdityName.Location = new System.Drawing.Point(12, 111);
            this.lbCommdityName.Name = "lbCommdityName";
            this.lbCommdityName.Size = new System.Drawing.Size(77, 14);
            this.lbCommdityName.TabIndex = 3;
            this.lbCommdityName.Text = "藏品名称：";
            // 
            // lbBuySell
            // 
            this.lbBuySell.AutoSize = true;
            this.lbBuySell.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBuySell.Location = new System.Drawing.Point(228, 155);
            this.lbBuySell.Name = "lbBuySell";
            this.lbBuySell.Size = new System.Drawing.Size(56, 14);
            this.lbBuySell.TabIndex = 4;
            this.lbBuySell.Text = "买/卖：";
            // 
            // lbTradePrice
            // 
            this.lbTradePrice.AutoSize = true;
            this.lbTradePrice.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTradePrice.Location = new System.Drawing.Point(12, 155);
            this.lbTradePrice.Name = "lbTradePrice";
            this.lbTradePrice.Size = new System.Drawing.Size(77, 14);
            this.lbTradePrice.TabIndex = 5;
            this.lbTradePrice.Text = "成交价格：";
            // 
            // lbNumber
            // 
            this.lbNumber.AutoSize = true;
            this.lbNumber.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbNumber.Location = new System.Drawing.Point(235, 111);
            this.lbNumber.Name = "lbNumber";
            this.lbNumber.Size = new System.Drawing.Size(49, 14);
            this.lbNumber.TabIndex = 6;
            this.lbNumber.Text = "数量：";
            // 
            // lbTransferPL
            // 
            this.lbTransferPL.AutoSize = true;
            this.lbTransferPL.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTransferPL.Location = new System.Drawing.Point(12, 207);
            this.lbTransferPL.Name = "lbTransferPL";
            this.lbTransferPL.Size = new System.Drawing.Size(77, 14);
            this.lbTransferPL.TabIndex = 7;
            this.lbTransferPL.Text = "卖出盈亏：";
            // 
            // lbTransferPrice
            // 
            this.lbTransferPrice.AutoSize = true;
            this.lbTransferPrice.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTransferPrice.Location = new System.Drawing.Point(221, 207);
            this.lbTransferPrice.Name = "lbTransferPrice";
            this.lbTransferPrice.Size = new System.Drawing.Size(63, 14);
            this.lbTransferPrice.TabIndex = 8;
            this.lbTransferPrice.Text = "成本价：";
            // 
            // lbFee
            // 
            this.lbFee.AutoSize = true;
            this.lbFee.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbFee.Location = new System.Drawing.Point(235, 65);
            this.lbFee.Name = "lbFee";
            this.lbFee.Size = new System.Drawing.Size(49, 14);
            this.lbFee.TabIndex = 9;
            this.lbFee.Text = "费用：";
            // 
            // lbOpponentID
            // 
            this.lbOpponentID.AutoSize = true;
            this.lbOpponentID.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbOpponentID.Location = new System.Drawing.Point(2, 254);
            this.lbOpponentID.Name = "lbOpponentID";
            this.lbOpponentID.Size = new System.Drawing.Size(105, 14);
            this.lbOpponentID.TabIndex = 10;
            this.lbOpponentID.Text = "对手交易商ID：";
            // 
            // lbOpponentName
            // 
            this.lbOpponentName.AutoSize = true;
            this.lbOpponentName.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbOpponentName.Location = new System.Drawing.Point(200, 254);
            this.lbOpponentName.Name = "lbOpponentName";
            this.lbOpponentName.Size = new System.Drawing.Size(119, 14);
            this.lbOpponentName.TabIndex = 11;
            this.lbOpponentName.Text = "对手交易商名称：";
            this.lbOpponentName.Visible = false;
            // 
            // lbTradeNOOne
            // 
            this.lbTradeNOOne.AutoSize = true;
            this.lbTradeNOOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTradeNOOne.Location = new System.Drawing.Point(104, 21);
            this.lbTradeNOOne.Name = "lbTradeNOOne";
            this.lbTradeNOOne.Size = new System.Drawing.Size(14, 14);
            this.lbTradeNOOne.TabIndex = 12;
            this.lbTradeNOOne.Text = "1";
            // 
            // lbCommodityIDOne
            // 
            this.lbCommodityIDOne.AutoSize = true;
            this.lbCommodityIDOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCommodityIDOne.Location = new System.Drawing.Point(105, 66);
            this.lbCommodityIDOne.Name = "lbCommodityIDOne";
            this.lbCommodityIDOne.Size = new System.Drawing.Size(14, 14);
            this.lbCommodityIDOne.TabIndex = 13;
            this.lbCommodityIDOne.Text = "1";
            // 
            // lbCommdityNameOne
            // 
            this.lbCommdityNameOne.AutoSize = true;
            this.lbCommdityNameOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCommdityNameOne.Location = new System.Drawing.Point(105, 111);
            this.lbCommdityNameOne.Name = "lbCommdityNameOne";
            this.lbCommdityNameOne.Size = new System.Drawing.Size(14, 14);
            this.lbCommdityNameOne.TabIndex = 14;
            this.lbCommdityNameOne.Text = "1";
            // 
            // lbTradePriceOne
            // 
            this.lbTradePriceOne.AutoSize = true;
            this.lbTradePriceOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTradePriceOne.Location = new System.Drawing.Point(105, 156);
            this.lbTradePriceOne.Name = "lbTradePriceOne";
            this.lbTradePriceOne.Size = new System.Drawing.Size(14, 14);
            this.lbTradePriceOne.TabIndex = 15;
            this.lbTradePriceOne.Text = "1";
            // 
            // lbTransferPLOne
            // 
            this.lbTransferPLOne.AutoSize = true;
            this.lbTransferPLOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTransferPLOne.Location = new System.Drawing.Point(105, 207);
            this.lbTransferPLOne.Name = "lbTransferPLOne";
            this.lbTransferPLOne.Size = new System.Drawing.Size(14, 14);
            this.lbTransferPLOne.TabIndex = 16;
            this.lbTransferPLOne.Text = "1";
            // 
            // lbOpponentIDOne
            // 
            this.lbOpponentIDOne.AutoSize = true;
            this.lbOpponentIDOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbOpponentIDOne.Location = new System.Drawing.Point(105, 255);
            this.lbOpponentIDOne.Name = "lbOpponentIDOne";
            this.lbOpponentIDOne.Size = new System.Drawing.Size(14, 14);
            this.lbOpponentIDOne.TabIndex = 17;
            this.lbOpponentIDOne.Text = "1";
            // 
            // lbTimeOne
            // 
            this.lbTimeOne.AutoSize = true;
            this.lbTimeOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTimeOne.Location = new System.Drawing.Point(321, 21);
            this.lbTimeOne.Name = "lbTimeOne";
            this.lbTimeOne.Size = new System.Drawing.Size(14, 14);
            this.lbTimeOne.TabIndex = 18;
            this.lbTimeOne.Text = "1";
            // 
            // lbFeeOne
            // 
            this.lbFeeOne.AutoSize = true;
            this.lbFeeOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbFeeOne.Location = new System.Drawing.Point(321, 67);
            this.lbFeeOne.Name = "lbFeeOne";
            this.lbFeeOne.Size = new System.Drawing.Size(14, 14);
            this.lbFeeOne.TabIndex = 19;
            this.lbFeeOne.Text = "1";
            // 
            // lbNumberOne
            // 
            this.lbNumberOne.AutoSize = true;
            this.lbNumberOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbNumberOne.Location = new System.Drawing.Point(321, 112);
            this.lbNumberOne.Name = "lbNumberOne";
            this.lbNumberOne.Size = new System.Drawing.Size(14, 14);
            this.lbNumberOne.TabIndex = 20;
            this.lbNumberOne.Text = "1";
            // 
            // lbBuySellOne
            // 
            this.lbBuySellOne.AutoSize = true;
            this.lbBuySellOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBuySellOne.Location = new System.Drawing.Point(321, 155);
            this.lbBuySellOne.Name = "lbBuySellOne";
            this.lbBuySellOne.Size = new System.Drawing.Size(14, 14);
            this.lbBuySellOne.TabIndex = 21;
            this.lbBuySellOne.Text = "1";
            // 
            // lbTransferPriceOne
            // 
            this.lbTransferPriceOne.AutoSize = true;
            this.lbTransferPriceOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTransferPriceOne.Location = new System.Drawing.Point(321, 208);
            this.lbTransferPriceOne.Name = "lbTransferPriceOne";
            this.lbTransferPriceOne.Size = new System.Drawing.Size(14, 14);
            this.lbTransferPriceOne.TabIndex = 22;
            this.lbTransferPriceOne.Text = "1";
            // 
            // lbOpponentNameOne
            // 
            this.lbOpponentNameOne.AutoSize = true;
            this.lbOpponentNameOne.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbOpponentNameOne.Location = new System.Drawing.Point(321, 254);
            this.lbOpponentNameOne.Name = "lbOpponentNameOne";
            this.lbOpponentNameOne.Size = new System.Drawing.Size(14, 14);
            this.lbOpponentNameOne.TabIndex = 23;
            this.lbOpponentNameOne.Text = "1";
            this.lbOpponentNameOne.Visible = false;
            // 
            // TradeOppoentFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 292);
            this.Controls.Add(this.lbOpponentNameOne);
            this.Controls.Add(this.lbTransferPriceOne);
            this.Controls.Add(this.lbBuySellOne);
            this.Controls.Add(this.lbNumberOne);
            this.Controls.Add(this.lbFeeOne);
            this.Controls.Add(this.lbTimeOne);
            this.Controls.Add(this.lbOpponentIDOne);
            this.Controls.Add(this.lbTransferPLOne);
            this.Controls.Add(this.lbTradePriceOne);
            this.Controls.Add(this.lbCommdityNameOne);
            this.Controls.Add(this.lbCommodityIDOne);
            this.Controls.Add(this.lbTradeNOOne);
            this.Controls.Add(this.lbOpponentName);
            this.Controls.Add(this.lbOpponentID);
            this.Controls.Add(this.lbFee);
            this.Controls.Add(this.lbTransferPrice);
            this.Controls.Add(this.lbTransferPL);
            this.Controls.Add(this.lbNumber);
            this.Controls.Add(this.lbTradePrice);
            this.Controls.Add(this.lbBuySell);
            this.Controls.Add(this.lbCommdityName);
            this.Controls.Add(this.lbCommodityID);
            this.Controls.Add(this.lbTime);
            this.Controls.Add(this.lbTradeNO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TradeOppoentFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "明细详细信息";
            this.Load += new System.EventHandler(this.TradeOppoentFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
