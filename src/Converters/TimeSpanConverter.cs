/*
 * Shows a TimeSpan as minutes:seconds, with the minutes unbounded, and parses such text back. A
 * typed pair of whole numbers is accepted even when the seconds exceed 59. Text it cannot read is
 * handed back unchanged.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows.Data;
    using System.Globalization;

    [ValueConversion(typeof(TimeSpan), typeof(String))]
    public class TimeSpanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Total minutes are truncated, and hours are folded into minutes, so 1 h 5 min 7 s is
            // shown as "65:07".
            var minutes = (Int32)((TimeSpan)value).TotalMinutes;
            var seconds = ((TimeSpan)value).Seconds;

            return String.Format("{0}:{1:D2}", minutes, seconds);
        }

        public object ConvertBack(Object value, Type targetType,
                Object parameter, CultureInfo culture)
        {
            // The value must be a string; a null or non-string value fails the cast.
            var parsed = ((String)value).Split(new [] { ':' });
            if (parsed.Length == 2)
            {
                Int32 minutes;
                Int32 seconds;
                if (Int32.TryParse(parsed[0], out minutes) && Int32.TryParse(parsed[1], out seconds))
                {
                    // The TimeSpan constructor normalizes the parts, so "1:75" becomes 2 minutes
                    // 15 seconds.
                    return new TimeSpan(0, minutes, seconds);
                }
            }

            TimeSpan timeSpan;
            // This exact "m:ss" form is tried only when the split did not yield two whole numbers.
            if (TimeSpan.TryParseExact((String)value, @"m\:ss", CultureInfo.InvariantCulture, out timeSpan))
            {
                return timeSpan;
            }

            // The original text is returned unchanged rather than a TimeSpan.
            return value;
        }
        #endregion
    }
}
