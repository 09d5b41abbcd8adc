using Solridex.Core.XmlSerializers;
using System;

namespace Solridex.Core
{
    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// Formats a date as RFC 3339 (the Atom date format), the form
        /// XmlReaderExtensions.ReadElementContentAsAtomDateTimeOffset reads.
        /// </summary>
        public static string ToAtomDateString(this DateTimeOffset value)
        {
            return RFC3339Serializer.Format(value);
        }
    }
}
