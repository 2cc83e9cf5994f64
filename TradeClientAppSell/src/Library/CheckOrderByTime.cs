/*
 * Throttles order submission by comparing the local clock with the time of the previous submit.
 */
using System;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 下单频率限制：两次提交之间至少间隔一秒
    /// </summary>
    public class CheckOrderByTime
    {
        private static readonly TimeSpan MinInterval = TimeSpan.FromSeconds(1);

        /// <summary>
        /// 第一次提交，或距上次提交已过一秒，返回 true
        /// </summary>
        public static bool CheckOrderTime(DateTime lastOrderTime, bool isFirstClick)
        {
            // Example: last submit 10:00:00.400, now 10:00:01.399 gives 999 ms, so false; a first
            // click skips the comparison.
            return isFirstClick || DateTime.Now - lastOrderTime >= MinInterval;
        }
    }
}
