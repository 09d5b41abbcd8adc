/*
 * Splits a nullable DateTimeOffset into separate date and time-of-day DateTime values, both null
 * when the input is null.
 */
namespace Solridex.InScribe.Logic
{
    using System;

    public static class DateSplitter
    {
        public static void Split(DateTimeOffset? dateTime, out DateTime? dateComponent, out DateTime? timeComponent)
        {
            if (dateTime.HasValue)
            {
                dateComponent = dateTime.Value.Date;
                // Anchors the clock time on default(DateTime)'s date and drops the offset.
                timeComponent = default(DateTime).Add(dateTime.Value.TimeOfDay);
            }
            else
            {
                dateComponent = null;
                timeComponent = null;
            }
        }
    }
}
