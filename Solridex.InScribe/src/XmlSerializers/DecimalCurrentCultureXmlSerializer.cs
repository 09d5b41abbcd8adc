/*
 * Reads and writes decimals in the current culture: NumberStyles.Number accepts a sign, thousands
 * separators and a decimal point, but no exponent.
 */
using System.Globalization;

namespace Solridex.InScribe.XmlSerializers
{
    public class DecimalCurrentCultureXmlSerializer : CurrentCultureNumberXmlSerializer<decimal>
    {
        public DecimalCurrentCultureXmlSerializer() : base(NumberStyles.Number)
        {
        }
    }
}
