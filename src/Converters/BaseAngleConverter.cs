namespace  Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using Rendario.Applications.Perseus.Base.Types;
    using System.Globalization;


    /// <summary>
    /// Displays an Angle as 0 to 360 degrees with two decimals.
    /// </summary>
    [ValueConversion(typeof(Angle), typeof(String))]
    public class BaseAngleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }
            string format = "0.00";
            Angle angle = (Angle)value;
            double degrees = angle.Degrees;
            // A negative angle is wrapped once; for example, -30 is shown as 330.
            if (degrees < 0)
            {
                degrees += 360;
            }
            return degrees.ToString(format);
        }

        public object ConvertBack(Object value, Type targetType,
                Object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            string numberString;
            double degrees;
            try
            {
                numberString = (string)value;
                // Only digits and a decimal point are accepted, so a minus sign, a group separator
                // or a unit makes the parse fail and the edit is rejected.
                degrees = Double.Parse(numberString, NumberStyles.AllowDecimalPoint);
                return Angle.FromDegrees(degrees);
            }
            catch (Exception)
            {
            }
            // The bound angle keeps its value rather than being set to null.
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
