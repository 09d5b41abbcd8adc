/*
 * XmlReader helpers that read an element's text, or the current node's text, and convert it to a
 * URI or a nullable value, returning null instead of throwing when the text does not parse. Each
 * reader consumes the content through ReadElementContentAsString or ReadContentAsString, so the
 * reader moves on even when the result is null. Dates and times use fixed invariant formats, and
 * enum names match without regard to case.
 */
using System;
using System.Globalization;
using System.Xml;

namespace Solridex.InScribe.Extensions
{
    static class XmlExtensions
    {
        /// <summary>
        /// Seconds precision with the offset written by zzz as hours and minutes separated by a
        /// colon, such as +02:00.
        /// </summary>
        public const string DateTimeOffsetFormatString = "yyyy-MM-dd'T'HH:mm:sszzz";

        public static Uri ReadElementContentAsUri(this XmlReader xmlReader)
        {
            Uri result;
            // Only absolute URIs are accepted; a relative reference such as "docs/a.xml" gives
            // null.
            if (Uri.TryCreate(xmlReader.ReadElementContentAsString(), UriKind.Absolute, out result))
            {
                return result;
            }
            return null;
        }

        public static Uri ReadContentAsUri(this XmlReader xmlReader)
        {
            Uri result;
            if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out result))
            {
                return result;
            }
            return null;
        }

        public static bool? ReadElementContentAsNullableBoolean(this XmlReader xmlReader)
        {
            // bool.TryParse accepts "true" or "false" in any letter case, but not "1" or "0".
            bool result;
            if (bool.TryParse(xmlReader.ReadElementContentAsString(), out result))
            {
                return result;
            }
            return null;
        }

        public static int? ReadElementContentAsNullableInt32(this XmlReader xmlReader)
        {
            int result;
            // The default integer style allows surrounding whitespace and a leading sign; values
            // outside the Int32 range give null.
            if (int.TryParse(xmlReader.ReadElementContentAsString(), out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Float together with AllowThousands accepts exponents and group separators, so
        /// "1,234.5e2" parses to 123450.
        /// </summary>
        public static double? ReadElementContentAsNullableDouble(this XmlReader xmlReader)
        {
            double result;
            // Double and decimal parsing here use the invariant culture; int and byte parsing
            // use the current culture.
            if (Double.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Float | NumberStyles.AllowThousands,
               CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static decimal? ReadElementContentAsNullableDecimal(this XmlReader xmlReader)
        {
            decimal result;
            // NumberStyles.Number allows group separators and a decimal point but no exponent, so
            // "1e3" gives null.
            if (System.Decimal.TryParse(xmlReader.ReadElementContentAsString(), NumberStyles.Number,
               CultureInfo.InvariantCulture, out result))
            {
                return result;
            }
            return null;
        }

        public static DateTime? ReadElementContentAsNullableDateTime(this XmlReader xmlReader)
        {
            DateTime result;
            // Exactly seven fractional digits are required, so a value written without a fraction
            // gives null; DateTimeStyles.None leaves Kind as Unspecified.
            if (DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "yyyy-MM-dd HH:mm:ss.fffffff",
               CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        public static DateTime? ReadElementContentAsNullableDate(this XmlReader xmlReader)
        {
            DateTime result;
            if (DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "yyyy-MM-dd",
               CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        public static DateTime? ReadElementContentAsNullableTime(this XmlReader xmlReader)
        {
            DateTime result;
            // With only time fields in the format, the parsed value takes the current date as its
            // date part.
            if (DateTime.TryParseExact(xmlReader.ReadElementContentAsString(), "HH:mm:ss",
               CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        public static DateTimeOffset? ReadElementContentAsNullableDateTimeOffset(this XmlReader xmlReader)
        {
            DateTimeOffset result;
            if (DateTimeOffset.TryParseExact(xmlReader.ReadElementContentAsString(), DateTimeOffsetFormatString,
               CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return null;
        }

        // only works with Enums
        // if an invalid value is passed in then null is returned
        public static T? ReadElementContentAsNullableEnum<T>(this XmlReader xmlReader) where T : struct
        {
            // For a non-enum T this returns null without reading, so the reader does not advance.
            // Enum.TryParse also accepts numeric text, so "7" succeeds even when no member has the
            // value 7.
            if (typeof(T).IsEnum)
            {
                T result;
                if (System.Enum.TryParse(xmlReader.ReadElementContentAsString(), true, out result))
                {
                    return result;
                }
                return null;
            }

            // We've been handed a non-enum type;
            return null;
        }

        public static byte? ReadElementContentAsNullableByte(this XmlReader xmlReader)
        {
            byte result;
            // Only 0 to 255 fits, so "256" or "-1" gives null.
            if (Byte.TryParse(xmlReader.ReadElementContentAsString(), out result))
            {
                return result;
            }
            return null;
        }

        public static TimeSpan? ReadElementContentAsNullableTimeSpan(this XmlReader xmlReader)
        {
            int result;
            if (int.TryParse(xmlReader.ReadElementContentAsString(), out result))
            {
                // The element holds whole seconds, so "90" becomes 1 minute 30 seconds.
                return TimeSpan.FromSeconds(result);
            }
            return null;
        }
    }
}
