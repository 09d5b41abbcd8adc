/*
 * Reads and writes doubles in the current culture: Float plus AllowThousands accepts exponents
 * such as 1.5E3 and thousands separators.
 */
using System.Globalization;

namespace Solridex.InScribe.XmlSerializers
{
    public class DoubleCurrentCultureXmlSerializer : CurrentCultureNumberXmlSerializer<double>
    {
        public DoubleCurrentCultureXmlSerializer() : base(NumberStyles.Float | NumberStyles.AllowThousands)
        {
        }
    }
}
