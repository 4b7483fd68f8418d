/*
 * Shows Dwell times as text and parses typed text back into a Dwell. A single value is formatted
 * with the string parameter as its format, or with "0.####", and its own output is then parsed to
 * record the unit in lastUsedUnit. ConvertBack parses through the same Parse, which gives a bare
 * number the recorded unit. Formatting a sequence leaves lastUsedUnit untouched.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(Dwell), typeof(string))]
    public class DwellTimeConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Convert writes this field and Parse reads it. It holds microseconds until the first
        /// single value is shown.
        /// </summary>
        private TimeUnit lastUsedUnit = TimeUnit.MicroSeconds;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Dwell)
            {
                string formattedDwell =  FormatDwell((Dwell)value , parameter);
                // The unit recorded here is whatever Parse reads from the formatted text.
                lastUsedUnit = Parse(formattedDwell).Item2;
                return formattedDwell;
            }
            else if (value is IEnumerable<Dwell>)
            {
                var result = new List<string>();
                var list = (value as IEnumerable<Dwell>);
                foreach (var current in list)
                {
                    // The list path does not update lastUsedUnit.
                    result.Add(FormatDwell(current, parameter));
                }

                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// A string parameter is used as the number format. Null and any other type fall back to
        /// four optional decimals.
        /// </summary>
        private string FormatDwell(Dwell dwell, object parameter)
        {
            if (parameter is String)
            {
                return dwell.ToString(parameter as string);
            }
            else
            {
                return dwell.ToString("0.####");
            }
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string userInput = (string)value;
                // The Dwell part is null when the text cannot be read as a time.
                return Parse(userInput).Item1;
            }

            return null;
        }

        /// <summary>
        /// Item1 is the parsed Dwell, or null when nothing usable is found. Item2 is only the unit
        /// written in the text, so for a bare number it stays null while Item1 uses lastUsedUnit.
        /// </summary>
        private Tuple<Dwell, TimeUnit> Parse(string value)
        {
            TimeUnit unit = null;

            Dwell result = null;
            
            try
            {
                value = value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                // Check if a valid number is present ...
                double time;
                if (UnitBase<TimeUnit, Dwell>.ParseForValueAndUnit(value, out time, out unit))
                {
                    // ... and create a convert to double value.
                    result = new Dwell(time, unit);
                }

                // No custom unit found, use default one if there is one
                if (unit == null && !time.Equals(double.NaN))
                {
                    // After microseconds were last shown, typing "3" gives 3 µs.
                    result = new Dwell(time, lastUsedUnit);
                }
            }
            catch (FormatException)
            {
            }
            return new Tuple<Dwell, TimeUnit>(result, unit);
        }

        #endregion
    }
}
