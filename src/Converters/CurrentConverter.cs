/*
 * Shows an Ampere, or a sequence of them, as text with up to two decimals, and parses typed text
 * back into an Ampere. A number typed without a unit is taken as picoamps. Text that cannot be
 * read gives null.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(Ampere), typeof(string))]
    public class CurrentConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // A single current becomes one string. A sequence becomes a List<string> with one
            // entry for each item, in the same order.
            if (value is Ampere)
            {
                var current = (Ampere)value;
                return current.ToString("0.##");
            }
            else if (value is IEnumerable<Ampere>)
            {
                var result = new List<string>();
                var list = (value as IEnumerable<Ampere>);
                foreach (var current in list)
                {
                    result.Add(current.ToString("0.##"));
                }

                return result;
            }

            // Null and values of any other type are shown as an empty string.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string userInput;
            double current;
            // The unit starts as null so the fallback below can tell whether the parser found a
            // unit in the text.
            AmpereUnit unit = null;


            try
            {
                userInput = (string)value;
                // Either the group or the decimal separator of the current culture is read as a
                // decimal point.
                userInput = userInput.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                // Check if a valid number is present ...
                if (UnitBase<AmpereUnit, Ampere>.ParseForValueAndUnit(userInput, out current, out unit))
                {
                    // ... and create a convert to double value.
                    return new Ampere(current, unit);
                }

                // No custom unit found, use default one if there is one
                if (unit == null && !current.Equals(double.NaN))
                {

                    // The default unit is fixed here, not the unit last shown, so "250" becomes
                    // 250 pA.
                    return new Ampere(current, AmpereUnit.Picoamp);
                }
            }
            catch (FormatException)
            {
            }

            // Failed input is handed to the binding as null, not as DependencyProperty.UnsetValue.
            return null;
        }

        #endregion
    }
}
