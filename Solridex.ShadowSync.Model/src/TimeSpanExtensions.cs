/*
 * Formats a TimeSpan as minutes and seconds, or hours, minutes and seconds when at least one whole
 * hour is present.
 */
using System;

namespace Solridex.ShadowSync.Model.Serializers
{
    static class TimeSpanExtensions
    {
        public static string ToAtomString(this TimeSpan timeSpan)
        {
            // Truncated TotalHours is used instead of Hours so spans of a day or more keep
            // counting: 26h 5m 3s gives "26:05:03", while 5m 3s gives "05:03".
            var hours = (int)timeSpan.TotalHours;
            var minutes = timeSpan.Minutes;
            var seconds = timeSpan.Seconds;
            if (hours == 0)
            {
                return string.Format("{0:00}:{1:00}", minutes, seconds);
            }

            return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
        }
    }
}
