/*
 * Converts configuration and protocol text into numbers and booleans, returning a default instead
 * of throwing. Null becomes an empty string and surrounding whitespace is trimmed before parsing.
 */
using System;

namespace ToolsLibrary.util
{
    /// <summary>
    /// 字符串转换工具：转换失败时返回缺省值
    /// </summary>
    public class Tools
    {
        public static int StrToInt(string str)
        {
            return StrToInt(str, 0);
        }
        public static int StrToInt(string str, int defValue)
        {
            int result;
            // " 42 " gives 42, while "1.5" or "abc" gives defValue.
            return int.TryParse((str ?? "").Trim(), out result) ? result : defValue;
        }
        public static short StrToShort(string str)
        {
            short result;
            // Values outside the short range, such as "70000", fail to parse and give 0.
            return short.TryParse((str ?? "").Trim(), out result) ? result : (short)0;
        }
        public static long StrToLong(string str)
        {
            long result;
            return long.TryParse((str ?? "").Trim(), out result) ? result : 0;
        }
        public static float StrToFloat(string str, float defValue)
        {
            float result;
            // Parsing uses the invariant culture, so "1.5" and "1e3" parse but "1,5" gives
            // defValue.
            return float.TryParse((str ?? "").Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : defValue;
        }
        public static double StrToDouble(string str)
        {
            double result;
            // This follows the same rules as StrToFloat but with a fixed default of 0, which is
            // how every double property in the VO classes reads missing or malformed text.
            return double.TryParse((str ?? "").Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : 0;
        }
        public static bool StrToBool(string str)
        {
            return StrToBool(str, false);
        }
        public static bool StrToBool(string str, bool defValue)
        {
            str = (str ?? "").Trim();
            // Only "1" and a case-insensitive "true" count as true, and only "0" and "false" as
            // false. Anything else, such as "yes", gives defValue.
            if (str == "1" || str.Equals("true", StringComparison.OrdinalIgnoreCase))
                return true;
            if (str == "0" || str.Equals("false", StringComparison.OrdinalIgnoreCase))
                return false;
            return defValue;
        }
    }
}
