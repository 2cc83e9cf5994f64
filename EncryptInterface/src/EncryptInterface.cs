/*
 * Turns a number issued by the server into the check code for a request, using one fixed multiply,
 * add and modulo formula.
 */
namespace EncryptInterface
{
    /// <summary>
    /// 校验码：由服务器下发的随机数算出本次请求的 EncryptCode，服务器按同一规则核对
    /// </summary>
    public class EncryptInterface
    {
        public int Encrpt(int number)
        {
            // The product is computed in long so that number * 7919 cannot overflow int. The
            // remainder's magnitude stays below 1000003, so the cast back to int loses nothing.
            // Example: 1 gives (7919 + 104729) % 1000003 = 112648.
            return (int)(((long)number * 7919 + 104729) % 1000003);
        }
    }
}
