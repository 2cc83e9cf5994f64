/*
 * Shows one TradeOpp record in read-only labels. The constructor stores the record, and the Load
 * event sets the icon and calls SetText, which copies each field into its value label. The
 * opponent rows are hidden when their values are empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TradeClientAppSell.Library;

namespace TradeClientAppBuy
{
    public partial class TradeOppoentFrm : Form
    {
        /// <summary>
        /// Set once in the constructor and read only by SetText.
        /// </summary>
        private TradeOpp opponentInfo;
        /// <summary>
        /// 构造
        /// </summary>
        public TradeOppoentFrm(TradeOpp opp)
        {
            opponentInfo = opp;
            InitializeComponent();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        private void TradeOppoentFrm_Load(object sender, EventArgs e)
        {
            // GetObject returns an object, so it is cast to Icon.
            this.Icon = ((System.Drawing.Icon)(TradeClientAppSell.Library.Global.M_ResourceManager.GetObject("Logo.ico")));

            SetText();
        }
        /// <summary>
        /// 设置显示内容
        /// </summary>
        private void SetText()
        {
            // With a null record, every value label keeps the designer's placeholder text "1".
            if (opponentInfo != null)
            {
                this.lbTradeNOOne.Text = opponentInfo.TradeNO.ToString();
                this.lbCommdityNameOne.Text = opponentInfo.CommdityName.ToString();
                this.lbCommodityIDOne.Text = opponentInfo.CommdityID.ToString();
                this.lbTradePriceOne.Text = opponentInfo.TradePrice.ToString();
                this.lbTransferPLOne.Text = opponentInfo.TransferPL.ToString();
                this.lbTimeOne.Text = opponentInfo.Time.ToString();
                this.lbFeeOne.Text = opponentInfo.Fee.ToString();
                this.lbNumberOne.Text = opponentInfo.Number.ToString();
                this.lbBuySellOne.Text = opponentInfo.BuySell.ToString();
                this.lbTransferPriceOne.Text = opponentInfo.TransferPrice.ToString();

                // A null or empty ID hides both the caption and the value label, so the
                // placeholder "1" never shows.
                if (string.IsNullOrEmpty(opponentInfo.OpponentID))
                {
                    this.lbOpponentID.Visible = false;
                    this.lbOpponentIDOne.Visible = false;
                }
                else
                {
                    this.lbOpponentIDOne.Text = opponentInfo.OpponentID;
                }
                // Both name labels start hidden in the designer, and this branch sets only their
                // text.
                if (string.IsNullOrEmpty(opponentInfo.OpponentName))
                {
                    this.lbOpponentName.Visible = false;
                    this.lbOpponentNameOne.Visible = false;
                }
                else
                {
                    this.lbOpponentNameOne.Text = opponentInfo.OpponentName;
                }
            }
        }

    }
}
