/*
 * Plays the system Asterisk sound, whatever the user's sound scheme maps it to, as the new-trade
 * alert.
 */
using System.Media;

namespace TradeClientAppSell.Library
{
    /// <summary>
    /// 新成交的提示音
    /// </summary>
    public class SoundHelper
    {
        public static void Play()
        {
            SystemSounds.Asterisk.Play();
        }
    }
}
