using System;

namespace Common.util
{
    public class DateUtil
    {
        /// <summary>
        /// A Unix timestamp in seconds as local time in the given format, e.g. "yyyy-MM-dd HH:mm".
        /// </summary>
        public static string timestamp2date(long timestamp, string format)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timestamp).LocalDateTime.ToString(format);
        }
    }
}
