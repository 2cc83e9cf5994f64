namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 键盘鼠标钩子，用于锁屏的空闲计时
    /// </summary>
    public class LocalHook
    {
    }
}
