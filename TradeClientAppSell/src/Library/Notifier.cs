/*
 * New-trade popup placed at the bottom-right of the primary working area; any label or the close
 * image closes it when clicked. The appearance comes from static fields, set through
 * SetBackgroundBitmap, SetCloseBitmap and the public rectangles, that every later instance reads
 * in its constructor. Set them before creating a notifier; changes don't affect windows already
 * open.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 新成交提示窗（屏幕右下角，点击关闭）；外观：背景图、关闭按钮图（按透明色去掉底色）、标题和内容的位置、是否自动隐藏
    /// </summary>
    public class Notifier : Form
    {
        private static Bitmap backgroundBitmap;
        private static Bitmap closeBitmap;
        private static Point closeLocation;

        public static Rectangle TitleRectangle;
        public static Rectangle ContentRectangle;
        public static bool AutoHide;

        public Notifier(string title, string content)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            // The window takes the background image's size, or 360x120 when no image was set.
            ClientSize = backgroundBitmap != null ? backgroundBitmap.Size : new Size(360, 120);
            BackgroundImage = backgroundBitmap;
            // Uses the outer Width and Height after ClientSize is set, so the frame, border
            // included, sits flush in the working area's bottom-right corner.
            Location = new Point(Screen.PrimaryScreen.WorkingArea.Right - Width, Screen.PrimaryScreen.WorkingArea.Bottom - Height);
            // An empty TitleRectangle (the default) selects the built-in bounds; ContentRectangle
            // below works the same way.
            Controls.Add(new Label { Text = title, Bounds = TitleRectangle.IsEmpty ? new Rectangle(8, 8, 340, 20) : TitleRectangle, BackColor = Color.Transparent });
            Controls.Add(new Label { Text = content, Bounds = ContentRectangle.IsEmpty ? new Rectangle(8, 32, 340, 80) : ContentRectangle, BackColor = Color.Transparent });
            if (closeBitmap != null)
                Controls.Add(new PictureBox { Image = closeBitmap, Location = closeLocation, Size = closeBitmap.Size });
            // Runs after the labels and the close image are added, so clicking any of them closes
            // the form; clicks on the bare form background aren't wired.
            foreach (Control control in Controls)
                control.Click += delegate { Close(); };
            if (AutoHide)
            {
                // A Windows Forms timer ticks on the UI thread; the first tick disposes it and
                // then closes the form, so it fires only once.
                Timer timer = new Timer { Interval = 5000 };
                timer.Tick += delegate { timer.Dispose(); Close(); };
                timer.Start();
            }
        }

        public static void SetBackgroundBitmap(Bitmap bitmap, Color transparencyColor)
        {
            // MakeTransparent changes the passed bitmap itself, and that same object is then
            // shared by every later notifier.
            bitmap.MakeTransparent(transparencyColor);
            backgroundBitmap = bitmap;
        }

        public static void SetCloseBitmap(Bitmap bitmap, Color transparencyColor, Point location)
        {
            bitmap.MakeTransparent(transparencyColor);
            closeBitmap = bitmap;
            // The location is in the popup's client coordinates and is used as is for the close
            // PictureBox.
            closeLocation = location;
        }
    }
}
