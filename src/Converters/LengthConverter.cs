/*
 * Shows a Length, or a sequence of them, as text with up to four decimals, and parses typed text
 * back into a Length. Showing a single value parses its own output to record its unit in
 * lastUsedUnit. ConvertBack's Parse gives a bare number that unit, so plain typed numbers keep the
 * unit last shown. Formatting a sequence leaves lastUsedUnit untouched.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(Length), typeof(string))]
    public class LengthConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Convert writes this field and Parse reads it. It holds micrometers until the first
        /// single Length is shown.
        /// </summary>
        private LinearUnit lastUsedUnit = LinearUnit.Micrometers;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is Length)
            {
                var result = ((Length)value).ToString("0.####");
                // For text without a unit, Parse reports lastUsedUnit, so the recorded unit stays
                // as it was.
                lastUsedUnit = Parse(result).Item2;
                return result;
            }
            
            else if (value is IEnumerable<Length>)
            {
                var result = new List<string>();
                var list = (value as IEnumerable<Length>);
                foreach (var current in list)
                {
                    // The list path does not update lastUsedUnit.
                    result.Add(current.ToString("0.####"));
                }

                return result;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string userInput = (string) value;
                // The Length part is null when the text cannot be read as a length.
                return Parse(userInput).Item1;
            }

            return null;
        }

        /// <summary>
        /// Returns the parsed Length with its unit. For a bare number the unit is lastUsedUnit.
        /// Both are null when the parser throws a FormatException.
        /// </summary>
        private Tuple<Length, LinearUnit> Parse(string value)
        {
            LinearUnit unit = null;

            Length result = null;
            try
            {
                value = value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                // Check if a valid number is present ...
                double length;
                if (UnitBase<LinearUnit, Length>.ParseForValueAndUnit(value, out length, out unit))
                {
                    // ... and create a convert to double value.
                    result = new Length(length, unit);
                }

                // No custom unit found, use default one if there is one
                if (unit == null && !length.Equals(double.NaN))
                {
                    // After micrometers were last shown, typing "2.5" gives 2.5 µm.
                    unit = lastUsedUnit;
                    result = new Length(length, unit);

                }
            }
            catch (FormatException)
            {
            }
            return new Tuple<Length, LinearUnit>(result, unit);
        }

        #endregion
    }
}
