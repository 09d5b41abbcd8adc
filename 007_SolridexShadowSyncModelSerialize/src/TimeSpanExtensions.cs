using System;

namespace Solridex.ShadowSync.Model.Serializers
{
    static class TimeSpanExtensions
    {
        public static string ToAtomString(this TimeSpan timeSpan)
        {
            // Total hours are not capped at 24. For example, 26h5m7s gives "26:05:07". Under an
            // hour, the hour part is omitted, as in "05:07".
            var hourStr = (int)timeSpan.TotalHours;
            var minStr = timeSpan.Minutes;
            var secStr = timeSpan.Seconds;
            if (hourStr == 0)
            {
                return string.Format("{0:00}:{1:00}", minStr, secStr);
            }

            return string.Format("{0:00}:{1:00}:{2:00}", hourStr, minStr, secStr);
        }
    }
}
