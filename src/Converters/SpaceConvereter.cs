/*
 * Shows an Int64 byte count as a size in 1024-based units. The parameter "long", or no parameter,
 * adds the exact byte count with group separators. "short" gives only the scaled value. The
 * conversion is one way: ConvertBack returns null.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows.Data;
    using System.Globalization;

    [ValueConversion(typeof(Int64), typeof(String))]
    public class SpaceConvereter : IValueConverter
    {
        #region Methods

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Int64)
            {
                // A number of bytes.
                const Decimal KB = 1024;
                // Each unit is 1024 times the one before it, so 1 GB here is 1,073,741,824 bytes.
                const Decimal MB = 1024 * KB;
                const Decimal GB = 1024 * MB;
                var bytes = (Int64)value;

                // The parameter is matched in any case. A non-string parameter fails the cast.
                if (parameter == null || ((string)parameter).ToLower() == "long")
                {
                    // "N0" groups digits in the current culture, so 1536 gives "1,536" under
                    // English settings.
                    var byteNumber = (((Decimal)bytes).ToString("N0", NumberFormatInfo.CurrentInfo));

                    // The comparisons are strict, so 1536 bytes give "1.5 KB (1,536 bytes)" and
                    // exactly 1024 bytes give "(1024 bytes)".
                    if (bytes > GB)
                    {
                        return string.Format("{0:0.##} GB ({1} bytes)", ((Decimal)bytes / GB), byteNumber);
                    }

                    if (bytes > MB)
                    {
                        return string.Format("{0:0.##} MB ({1} bytes)", ((Decimal)bytes / MB), byteNumber);
                    }
                    else if (bytes > KB)
                    {
                        return string.Format("{0:0.##} KB ({1} bytes)", ((Decimal)bytes / KB), byteNumber);
                    }
                    else
                    {
                        // At or below 1 KB only the byte count is shown, without digit grouping.
                        return string.Format("({0} bytes)", bytes);
                    }
                }
                else if (((string)parameter).ToLower() == "short")
                {
                    if (bytes > GB)
                    {
                        return string.Format("{0:0.##} GB", ((Decimal)bytes / GB));
                    }

                    if (bytes > MB)
                    {
                        return string.Format("{0:0.##} MB", ((Decimal)bytes / MB));
                    }
                    else if (bytes > KB)
                    {
                        return string.Format("{0:0.##} KB", ((Decimal)bytes / KB));
                    }
                    else
                    {
                        return string.Format("{0} bytes", bytes);
                    }
                }
            }
            // A value that is not Int64, or a parameter other than "long" or "short", gives an
            // empty string.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
