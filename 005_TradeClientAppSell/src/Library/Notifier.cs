using System.Drawing;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 新成交提示窗的外观：背景图、关闭按钮图（按透明色去掉底色）、标题和内容的位置、是否自动隐藏
    /// </summary>
    public class Notifier
    {
        private static Bitmap backgroundBitmap;
        private static Bitmap closeBitmap;
        private static Point closeLocation;

        public static Rectangle TitleRectangle;
        public static Rectangle ContentRectangle;
        public static bool AutoHide;

        public static void SetBackgroundBitmap(Bitmap bitmap, Color transparencyColor)
        {
            bitmap.MakeTransparent(transparencyColor);
            backgroundBitmap = bitmap;
        }

        public static void SetCloseBitmap(Bitmap bitmap, Color transparencyColor, Point location)
        {
            bitmap.MakeTransparent(transparencyColor);
            closeBitmap = bitmap;
            closeLocation = location;
        }
    }
}
