/*
 * Turns an Angle into degree text for display and turns typed text back into an Angle for WPF
 * bindings. Convert folds the angle into the -180 to 180 range, or into 0 to 360 when the
 * parameter asks for it. ConvertBack reads a number with an optional unit; a bare number counts as
 * degrees, and text that is no angle leaves the source unchanged.
 */
namespace  Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(Angle), typeof(String))]
    public class AngleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            // The default keeps up to two decimals. A parameter such as "0.0;use360" replaces the
            // format with its first part, and its second part, in any case, switches on the 0 to
            // 360 range.
            string format = "0.##";

            bool use360 = false;
            if (parameter != null)
            {
                // The parameter must be a string; any other type fails the cast.
                var items = ((string)parameter).Split(new[] { ';' });
                format = items[0];
                if (items.Length > 1)
                {
                    use360 = items[1].Trim().ToLower() == "use360";
                }
            }

            

            var angle = (Angle)value;

            double degrees = angle.GetValue(AngleUnit.Degrees);

            // An angle above 180 is moved down by one turn, so 270 becomes -90, while 180 itself
            // stays 180.
            if (degrees > 180.0)
            {
                degrees -= 360;
            }

            // With use360 a negative result is moved back up by one turn, so -90 becomes 270.
            if (use360 && degrees < 0)
            {
                degrees += 360;
            }

            return degrees.ToString(format);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string userInput;
            double degrees;
            // The unit starts as null so the fallback below can tell whether the parser found a
            // unit in the text.
            AngleUnit unit = null;


            try
            {
                userInput = (string)value;
                // Either the group or the decimal separator of the current culture is read as a
                // decimal point, so "1,5" and "1.5" give the same number.
                userInput = userInput.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                // Check if a valid number is present ...
                if (UnitBase<AngleUnit, Angle>.ParseForValueAndUnit(userInput, out degrees, out unit))
                {
                    // ... and create a convert to double value.
                    return new Angle(degrees, unit);
                }

                // No custom unit found, use default one if there is one
                if (unit == null && !degrees.Equals(double.NaN))
                {

                    // A number typed without a unit, and not NaN, is taken as degrees, so "45"
                    // becomes 45°.
                    return new Angle(degrees, AngleUnit.Degrees);
                }
            }
            catch (FormatException)
            {
            }


            // Text that is no angle is rejected; the bound angle keeps its value.
            return DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
