/*
 * Shows a pixel count as "N px", or in megapixels above ten million. ConvertBack parses typed text
 * with an optional kpx, mpx, gpx or px suffix, in any case, into a UInt32 count. Decimals,
 * unreadable text and products beyond the UInt32 range give null.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows.Data;
    using System.Globalization;

    [ValueConversion(typeof(UInt32?), typeof(String))]
    public class PixelConverter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                var pixels = (UInt32?)value;
                // 12,345,678 pixels are shown as "12.35 Mpx", while exactly 10,000,000 stay
                // "10000000 px".
                if (pixels > 10 * 1000 * 1000 && pixels != null)
                {
                    return string.Format("{0:0.##} Mpx", pixels.Value / (1000.0 * 1000));
                }
                else
                {
                    return string.Format("{0} px", pixels);
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                string userInput = (string)value;

                // The prefixed suffixes are searched before "px" because each of them contains
                // "px". If "px" were searched first, "5 mpx" would split at the "p" and leave "5
                // m", which cannot be read as a number.
                var index = userInput.IndexOf("kpx", StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                {
                    return ConvertValue(userInput, index, 1000);
                }

                index = userInput.IndexOf("mpx", StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                {
                    return ConvertValue(userInput, index, 1000000);
                }

                index = userInput.IndexOf("gpx", StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                {
                    return ConvertValue(userInput, index, 1000000000);
                }

                index = userInput.IndexOf("px", StringComparison.OrdinalIgnoreCase);
                if (index != -1)
                {
                    return ConvertValue(userInput, index, 1);
                }

                // Text without a suffix is read whole as a plain pixel count.
                return ConvertValue(userInput, -1, 1);
            }

            return null;
        }

        /// <summary>
        /// Reads the text before index, or all of it when index is negative, as a whole number and
        /// multiplies it by order. For "3 kpx", index is 2, the number is "3", and the result is
        /// 3000.
        /// </summary>
        public object ConvertValue(string stringValue, int index, int order)
        {
            var numberText = stringValue.Substring(0, index < 0 ? stringValue.Length : index).Trim();

            UInt32 pixels;
            // A product past UInt32.MaxValue is not a pixel count and gives null, as unreadable
            // text does.
            if (UInt32.TryParse(numberText, out pixels) && pixels <= UInt32.MaxValue / order)
            {
                // With order 1,000,000,000 the limit is UInt32.MaxValue / order = 4, so "4 gpx"
                // gives 4,000,000,000 and "5 gpx" gives null.
                return (UInt32)(pixels * order);
            }

            return null;
        }
        #endregion
    }
}
