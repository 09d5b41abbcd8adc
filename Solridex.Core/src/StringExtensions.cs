using System.Text;
using System.Xml;

namespace Solridex.Core
{
    public static class StringExtensions
    {
        /// <summary>
        /// Drops the characters XML 1.0 can not hold (control characters, lone surrogates,
        /// U+FFFE/U+FFFF), so user text never makes XmlWriter throw. Null stays null.
        /// </summary>
        public static string RemoveInvalidXmlCharacters(this string value)
        {
            if (value == null)
            {
                return null;
            }

            StringBuilder result = null;
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                bool valid;
                int width = 1;
                if (char.IsHighSurrogate(c) && i + 1 < value.Length && char.IsLowSurrogate(value[i + 1]))
                {
                    valid = true;
                    width = 2;
                }
                else
                {
                    valid = XmlConvert.IsXmlChar(c);
                }

                if (!valid && result == null)
                {
                    // Copies only once the first bad character is met; clean text is returned as is.
                    result = new StringBuilder(value, 0, i, value.Length);
                }
                else if (valid && result != null)
                {
                    result.Append(value, i, width);
                }
                i += width - 1;
            }
            return result == null ? value : result.ToString();
        }
    }
}
