/*
 * Converts nullable TimeSpan values to and from XML element text. Reading tries three exact
 * invariant-culture patterns, then splits on colons and builds the span from integer parts,
 * throwing when nothing fits. Writing chooses mm:ss, hh:mm:ss or total-hours text by the span's
 * size, and finishes the element whose start tag the caller already wrote.
 */
using Solridex.Core;
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public class TimeSpanSerializer : IXmlSerializer<TimeSpan?>
    {
        /// <summary>
        /// The day pattern is tried first, then hh:mm:ss and mm:ss.
        /// </summary>
        private const string DAY_HOUR_MINUTE_SECOND_FORMAT = @"dd\:hh\:mm\:ss";
        private const string HOUR_MINUTE_SECOND_FORMAT = @"hh\:mm\:ss";
        private const string MINUTE_SECOND_FORMAT = @"mm\:ss";
        private const string TOTALHOUR_MINUTE_SECOND_STRINGFORMAT = "{0:00}:{1:00}:{2:00}";

        Task<TimeSpan?> IXmlSerializer<TimeSpan?>.DeserializeAsync(XmlReader xmlReader)
        {
            // Consumes the whole element, end tag included, so the reader stays aligned for the
            // caller.
            string str = xmlReader.ReadElementContentAsString();
            // An empty string is written for a null value and is read back as null.
            if (!string.IsNullOrEmpty(str))
            {
                TimeSpan result;
                // For example, "01:02:03:04" matches here as 1 day, 2 hours, 3 minutes and 4
                // seconds.
                if (TimeSpan.TryParseExact(str, DAY_HOUR_MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture, TimeSpanStyles.None, out result))
                {
                    return Task.FromResult<TimeSpan?>(result);
                }
                // The hh part accepts only 0 to 23, so "24:00:00" fails here and reaches the
                // three-token fallback.
                if (TimeSpan.TryParseExact(str, HOUR_MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture, TimeSpanStyles.None, out result))
                {
                    return Task.FromResult<TimeSpan?>(result);
                }
                // For example, "05:07" gives 5m7s; two-part text never matches the earlier
                // patterns because they need more separators.
                if (TimeSpan.TryParseExact(str, MINUTE_SECOND_FORMAT, CultureInfo.InvariantCulture, TimeSpanStyles.None, out result))
                {
                    return Task.FromResult<TimeSpan?>(result);
                }
                // These are fallbacks for values the exact patterns reject, such as "90:00" or
                // "125". For example, "125" gives 2m05s, and TimeSpan normalises out-of-range
                // parts.
                string[] tokens = str.Split(new char[] { ':' });
                int tokenCount = tokens.Length;
                // Four or more tokens that the day pattern rejected match no case and end at the
                // throw.
                switch (tokenCount)
                {
                    case 1:
                        int seconds;
                        if (int.TryParse(str, out seconds))
                        {
                            return Task.FromResult<TimeSpan?>(new TimeSpan(0, 0, seconds));
                        }
                        break;
                    case 2:
                        int minutes, seconds2;
                        if (int.TryParse(tokens[0], out minutes) && int.TryParse(tokens[1], out seconds2))
                        {
                            return Task.FromResult<TimeSpan?>(new TimeSpan(0, minutes, seconds2));
                        }
                        break;
                    case 3:
                        int hours, minutes3, seconds3;
                        if (int.TryParse(tokens[0], out hours) && int.TryParse(tokens[1], out minutes3) && int.TryParse(tokens[2], out seconds3))
                        {
                            // The constructor throws ArgumentOutOfRangeException if the total
                            // exceeds TimeSpan's range, so huge hour counts fail here rather than
                            // at the throw below.
                            return Task.FromResult<TimeSpan?>(new TimeSpan(hours, minutes3, seconds3));
                        }
                        break;
                }
                throw new InvalidOperationException("Unable to convert to TimeSpan: " + str);
            }
            return Task.FromResult<TimeSpan?>(null);
        }

        Task IXmlSerializer<TimeSpan?>.SerializeAsync(TimeSpan? element, XmlWriter xmlWriter)
        {
            // The empty element this leaves is read back as null.
            if (!element.HasValue)
            {
                xmlWriter.WriteEndElement();
                // All work is synchronous, so an already completed task is returned.
                return Task.FromResult(0);
            }

            TimeSpan value = element.Value;
            // Output drops fractional seconds. Spans of a day or more use total hours. For
            // example, 26h gives "26:00:00", which the hh pattern rejects; the three-token
            // fallback reads it back.
            if (value.TotalHours < 1.0)
            {
                // For example, 45m7s writes "45:07".
                xmlWriter.WriteString(element.Value.ToString(MINUTE_SECOND_FORMAT));
            }
            else if (value.TotalDays < 1.0)
            {
                // For example, 3h5m writes "03:05:00".
                xmlWriter.WriteString(element.Value.ToString(HOUR_MINUTE_SECOND_FORMAT));
            }
            else
            {
                // A span of exactly one day reaches this branch and writes "24:00:00".
                xmlWriter.WriteString(string.Format(TOTALHOUR_MINUTE_SECOND_STRINGFORMAT, (int)value.TotalHours, value.Minutes, value.Seconds));
            }
            // Closes the element whose start tag the caller wrote.
            xmlWriter.WriteEndElement();
            return Task.FromResult(0);
        }
    }
}
