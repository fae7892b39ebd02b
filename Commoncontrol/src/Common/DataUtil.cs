using System.Text.RegularExpressions;

namespace Common
{
    public class DataUtil
    {
        /// <summary>
        /// An integer with an optional sign, e.g. "-12"; digits only, so it may be out of int range.
        /// </summary>
        public static bool isInt(string str)
        {
            return str != null && Regex.IsMatch(str, @"^[+-]?\d+$");
        }

        /// <summary>
        /// Digits only, no sign, e.g. a six-digit password.
        /// </summary>
        public static bool isIntWithoutSymbol(string str)
        {
            return str != null && Regex.IsMatch(str, @"^\d+$");
        }

        /// <summary>
        /// A number with an optional sign and decimals, e.g. "2.5".
        /// </summary>
        public static bool IsDouble(string str)
        {
            return str != null && Regex.IsMatch(str, @"^[+-]?\d+(\.\d+)?$");
        }

        /// <summary>
        /// The text as an integer; a decimal loses its fraction ("2.5" gives 2); 0 when it is no number.
        /// </summary>
        public static int ToInt(string str)
        {
            int integer;
            if (int.TryParse(str, out integer))
            {
                return integer;
            }
            double number;
            return double.TryParse(str, out number) ? (int)number : 0;
        }

        /// <summary>
        /// The text of a value, "" for null.
        /// </summary>
        public static string ToString(object value)
        {
            return value == null ? "" : value.ToString();
        }
    }
}
