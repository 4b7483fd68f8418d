/*
 * Shows a Percentage with up to two decimals, leaving it blank when it is null or its raw value is
 * NaN. ConvertBack builds a new Percentage from the typed text. Text that the Percentage
 * constructor rejects gives null.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(Percentage), typeof(String))]
    public class PercentageConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A non-null value must be a Percentage, or the cast fails.
                var percentage = (Percentage)value;
                // A NaN raw value is shown as an empty field rather than as "NaN".
                if (!double.IsNaN(percentage.RawValue))
                {
                    return percentage.ToString("0.##");
                }
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string userInput;
            Percentage percentage;

            if (value != null)
            {
                userInput = (string) value;
                // Either the group or the decimal separator of the current culture is read as a
                // decimal point before the text reaches the constructor.
                userInput = userInput.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                try
                {
                    // Any exception the constructor throws is caught, so every unreadable input
                    // ends as null.
                    percentage = new Percentage(userInput);

                    return percentage;
                }
                catch
                {
                    percentage = null;
                }
            }
            else
            {
                return null;
            }

            // This is reached only after the constructor failed, so it returns null.
            return percentage;
        }

        #endregion
    }
}
