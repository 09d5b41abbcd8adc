using System;

namespace Solridex.InScribe.Subsystems.Reporting.CSVReports
{
    /// <summary>
    /// Builds CSV fields. Every field is wrapped in double quotes and, apart from the first in a
    /// row, led by a comma.
    /// </summary>
    public static class CSVFactory
    {
        private static string EmptyField(bool prependComma)
        {
            // Null values become an empty quoted field, so the column count stays fixed.
            return String.Format("{0}\"\"", prependComma ? "," : "");
        }

        //Replace all the double quote characters in a string to double
        //double-quote, allowing us to properly format the strings in the
        //surrounding double-quotes
        public static string ProcessField(String s, bool prependComma)
        {
            if(s == null) { return EmptyField(prependComma); }

            // For example, 5" tall becomes "5"" tall".
            String str = s.Replace("\"", "\"\"");
            return String.Format("{0}\"{1}\"", prependComma ? "," : "", str);
        }

        /// <summary>
        /// Example: 12.5m with the format "${0:F2}" gives ,"$12.50" when prependComma is true.
        /// </summary>
        public static string ProcessField<T>(T n, String stringFormat, bool prependComma)
        {
            if(n == null) { return EmptyField(prependComma); }

            if(stringFormat != null)
                return ProcessField(String.Format(stringFormat, n), prependComma);

            return ProcessField(n.ToString(), prependComma);
        }

        public static string ProcessField<T>(T n, bool prependComma)
        {
            return ProcessField<T>(n, null, prependComma);
        }
    }
}
