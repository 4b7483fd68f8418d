/*
 * Converts between System.Drawing.Color and the WPF Color in either direction. The direction is
 * chosen by targetType, not by the type of the value. ConvertBack calls Convert, so the same rules
 * serve both ways: null becomes white in the target type, a value already of the target type
 * passes through, and anything else gives null.
 */
namespace  Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Globalization;

    [ValueConversion(typeof(System.Drawing.Color), typeof(System.Windows.Media.Color))]
    public class ColorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // In ConvertBack, targetType is the source property's type, which is why one dispatch
            // serves both directions.
            if(targetType == typeof(Color))
            {
                if(value == null)
                {
                    // A missing color is shown as white rather than left empty.
                    return Colors.White;
                }
                else if(value is System.Drawing.Color)
                {
                    System.Drawing.Color color = (System.Drawing.Color)value;
                    // All four ARGB channels are copied, so transparency is kept.
                    return Color.FromArgb(color.A, color.R, color.G, color.B);                   
                }
                else if (value is Color)
                {
                    return value;
                }
            }
            else if(targetType == typeof(System.Drawing.Color))
            {
                if (value == null)
                {
                    return System.Drawing.Color.White;
                }
                else if (value is System.Drawing.Color)
                {
                    return value;
                }
                else if (value is Color)
                {
                    Color color = (Color)value;
                    return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
                }
            }
            // This is reached for an unknown targetType, or for a value that is neither color
            // type.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        #endregion
    }
}
