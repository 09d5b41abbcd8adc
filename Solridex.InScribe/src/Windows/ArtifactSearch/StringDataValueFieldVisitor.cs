/*
 * Turns the value carried by each kind of data object into text through IDataVisitor<string>. The
 * format depends on the kind: moments, dates and times use the current culture's short patterns,
 * integers and URIs use their default ToString, and text is returned as it is. A missing value
 * gives null in every case except NameData.
 */
using System;
using Solridex.Model.HeaderConfiguration;

namespace Solridex.InScribe.Windows.ArtifactSearch
{
    /// <summary>
    /// Visitor that converts field values to strings.
    /// </summary>
    public class StringDataValueFieldVisitor : IDataVisitor<string>
    {
        public string Visit(MomentData momentData)
        {
            var data = momentData.Data;
            if (data != null)
            {
                // "g" combines the culture's short date and short time patterns, so seconds are
                // not shown.
                return momentData.Data.Value.ToString("g");
            }
            return null;
        }

        public string Visit(UriData uriData)
        {
            if (uriData.Data != null)
            {
                return uriData.Data.ToString();
            }
            return null;
        }

        public string Visit(TimeData timeData)
        {
            var data = timeData.Data;
            if (data != null)
            {
                var time = data.Value;
                // The hour, minute and second are placed on the first day of year 1 only so that
                // ToShortTimeString can format them. For example, 14, 5 and 0 show as 2:05 PM
                // under en-US.
                DateTime value = new DateTime(1, 1, 1, time.Hours, time.Minutes, time.Seconds);
                return value.ToShortTimeString();
            }
            return null;
        }

        public string Visit(DateData dateData)
        {
            DateTime? data = dateData.Data;
            if (data != null)
            {
                return data.Value.ToString("d");
            }
            return null;
        }

        public string Visit(IntegerData integerData)
        {
            int? data = integerData.Data;
            if (data != null)
            {
                return data.Value.ToString();
            }
            return null;
        }

        public string Visit(TextData textData)
        {
            // Text is passed through unchanged, so null stays null and an empty string stays
            // empty.
            return textData.Data;
        }

        public string Visit(NameData nameData)
        {
            throw new NotImplementedException("StringDataValueFieldVisitor does not implement NameData.");
        }
    }
}
