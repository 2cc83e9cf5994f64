/*
 * Modal prompt in which the private constructor builds a label plus one or two buttons, and the
 * public constructors only choose the captions. btnMode 0 gives OK/Cancel and any other value
 * gives OK alone; a MsgType gives Yes/No. isOK becomes true only through the OK button's click and
 * otherwise stays false.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 提示对话框：确定后 isOK 为 true
    /// </summary>
    public class MessageForm : Form
    {
        /// <summary>按钮为“是/否”</summary>
        public enum MsgType { YesNo }

        /// <summary>是否点了确定（是）</summary>
        public bool isOK;

        /// <summary>
        /// btnMode：0 为“确定/取消”，1 为只有“确定”
        /// </summary>
        public MessageForm(string title, string message, int btnMode)
            : this(title, message, "确定", btnMode == 0 ? "取消" : null)
        {
        }

        public MessageForm(string title, string message, MsgType msgType)
            : this(title, message, "是", "否")
        {
        }

        /// <summary>
        /// A null cancelText selects single-button mode in both the button placement and the
        /// optional cancel block below.
        /// </summary>
        private MessageForm(string title, string message, string okText, string cancelText)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 150);

            Label labelMessage = new Label();
            labelMessage.Text = message;
            labelMessage.Location = new Point(12, 12);
            labelMessage.Size = new Size(296, 90);
            Controls.Add(labelMessage);

            Button buttonOK = new Button();
            buttonOK.Text = okText;
            // With the default 75 px button width, 122 centres a lone button in 320 px, since (320
            // - 75) / 2 rounds down to 122; with two buttons, OK sits at 70 and Cancel at 175.
            buttonOK.Location = new Point(cancelText == null ? 122 : 70, 112);
            buttonOK.DialogResult = DialogResult.OK;
            // Closing with the cancel button or the title-bar box leaves isOK false.
            buttonOK.Click += delegate { isOK = true; };
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;

            if (cancelText != null)
            {
                Button buttonCancel = new Button();
                buttonCancel.Text = cancelText;
                buttonCancel.Location = new Point(175, 112);
                buttonCancel.DialogResult = DialogResult.Cancel;
                Controls.Add(buttonCancel);
                CancelButton = buttonCancel;
            }
        }
    }
}
