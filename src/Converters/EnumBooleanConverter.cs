/*
 * Binds an enum property to a boolean, such as a radio button's IsChecked. Convert gives true when
 * the value equals the enum name in the parameter, or any name in a "|"-separated list.
 * ConvertBack turns true into the value of the first name and ignores false, so only the button
 * being checked writes the source.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;

    public class EnumBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
            {
                // Without a string parameter there is no name to compare against, so no value is
                // produced.
                return DependencyProperty.UnsetValue;
            }
            // The value must be a non-null enum. Numbers without a defined name, such as combined
            // flags, give UnsetValue.
            if (!Enum.IsDefined(value.GetType(), value))
            {
                return DependencyProperty.UnsetValue;
            }

            // The parameter "Red|Green" gives the names "Red" and "Green"; a parameter without a
            // bar gives one name.
            var parameterValues = (from v in parameterString where v == '|' select v).Any() ? parameterString.Split(new[] { '|' }) : new[] { parameterString };

            foreach (string parameterValue in parameterValues)
            {
                // Enum.Parse matches names case-sensitively and throws an ArgumentException for a
                // name the enum lacks.
                var parameterValueEnum = Enum.Parse(value.GetType(), parameterValue);
                if (parameterValueEnum.Equals(value))
                {
                    return true;
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string parameterString = parameter as string;
            if (parameterString == null)
            {
                // Binding.DoNothing leaves the source property unchanged.
                return Binding.DoNothing;
            }

            if (value.Equals(false))
            {
                // Unchecking one button must not write a value, or it would overwrite the choice
                // made by the button just checked.
                return Binding.DoNothing;
            }

            // A "|" list, as Convert accepts it, writes back its first name.
            return Enum.Parse(targetType, parameterString.Split('|')[0]);
        }

        #endregion
    }
}
