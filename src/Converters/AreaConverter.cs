/*
 * Shows a SizeLength as "width x height" and parses such text back into a SizeLength. Convert
 * formats each side, gets each side's unit by parsing its own output, and when the units differ it
 * shows both sides in the larger unit chosen by ConvertFirstUnitToSecond. The unit shown is kept
 * in lastUsedUnit. ConvertBack splits the input at the x and parses each side with Parse, which
 * gives a bare number the last shown unit, so typing plain numbers keeps the unit the user just
 * saw.
 */
namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using Rendario.Types;
    using System.Globalization;

    [ValueConversion(typeof(SizeLength), typeof(string))]
    public class AreaConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Convert writes this field and Parse reads it. It holds micrometers until the first
        /// Convert.
        /// </summary>
        private LinearUnit lastUsedUnit = LinearUnit.Micrometers;

        /// <summary>
        /// ConvertBack splits only at the 'x', so typed text does not need these spaces.
        /// </summary>
        private const string SEPARATOR_STR = " x ";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value is SizeLength)
            {
                var area = (SizeLength)value;
                string width = area.Width.ToString("0.#");
                string height = area.Height.ToString("0.#");

                // The unit is recovered by parsing the text just produced. If that text has no
                // unit, Parse reports lastUsedUnit instead.
                LinearUnit widthUnit = Parse(width).Item2;
                LinearUnit heightUnit = Parse(height).Item2;

                if (widthUnit != heightUnit)
                {
                    //We try to find a  common unit by converting the smaler unit to a higher.
                    //SO if one is in Angstom and the other in Micrometer then we use Micrometer by converting Angstom to Micrometer for both.

                    if (ConvertFirstUnitToSecond(widthUnit, heightUnit))
                    {
                        // The width side has the smaller unit, so it is shown again in the
                        // height's unit. For example, Angstroms beside micrometers become
                        // micrometers on both sides.
                        width = area.Width.ToString("0.#", heightUnit);
                        lastUsedUnit = heightUnit;
                    }
                    else
                    {
                        // This branch also covers every pair the table does not list. With width
                        // in meters and height in millimeters, ConvertFirstUnitToSecond(Meters,
                        // Millimeters) is false, so the height is shown in meters.
                        height = area.Height.ToString("0.#", widthUnit);
                        lastUsedUnit = widthUnit;
                    }
                   
                }
                else
                {
                    // Both sides already share a unit, and that unit becomes the default for bare
                    // numbers typed later.
                    lastUsedUnit = widthUnit;
                }

                return width + SEPARATOR_STR + height;
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // The target text must be a string; any other type fails the cast.
            string userInput = (string)value;

            // The sides are split at the "x", with or without spaces around it (Parse trims them);
            // text without an "x", or with a side that is no length, is rejected.
            int indexOfX = userInput.IndexOf('x');
            // IndexOf is case-sensitive, so an uppercase "X" is no separator and such text is
            // rejected.
            if (indexOfX < 0)
            {
                return DependencyProperty.UnsetValue;
            }
            string widthInput = userInput.Substring(0, indexOfX);
            string heightInput = userInput.Substring(indexOfX + 1);

            // Each side is parsed on its own. The sides may carry different units, and a side
            // without a unit takes lastUsedUnit.
            var width = Parse(widthInput).Item1;
            var height = Parse(heightInput).Item1;
            // A side whose Length is null could not be read as a length.
            if (width == null || height == null)
            {
                return DependencyProperty.UnsetValue;
            }
            return new SizeLength(width, height);

        }

        /// <summary>
        /// Returns the parsed Length together with the unit found in the text, or lastUsedUnit when
        /// the text is a bare number. The Length stays null when the parser finds nothing usable or
        /// throws a FormatException.
        /// </summary>
        private Tuple<Length, LinearUnit> Parse(string value)
        {
            LinearUnit unit = null;

            Length result = null;
            try
            {
                value = value.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Check if a valid number is present ...
                double sideLength;
                if (UnitBase<LinearUnit, Length>.ParseForValueAndUnit(value, out sideLength, out unit))
                {
                    // ... and create a convert to double value.
                    result = new Length(sideLength, unit);
                }

                // No custom unit found, use default one if there is one
                if (unit == null && !sideLength.Equals(double.NaN))
                {
                    // After micrometers were last shown, typing "5" gives 5 µm.
                    unit = lastUsedUnit;
                    result = new Length(sideLength, unit);

                }
            }
            catch (FormatException)
            {
            }

            return new Tuple<Length, LinearUnit>(result, unit);
        }

        /// <summary>
        /// Returns true only when unit1 is the smaller unit of a listed pair: picometers beside any
        /// other unit, Angstroms beside nanometers or micrometers, nanometers beside micrometers or
        /// millimeters, micrometers beside millimeters or meters, and millimeters beside meters.
        /// Every other pair returns false, including equal units and pairs such as Angstroms and
        /// millimeters.
        /// </summary>
        private bool ConvertFirstUnitToSecond(LinearUnit unit1, LinearUnit unit2)
        {
            var result = false;

            if (unit1 != unit2)
            {
                if (unit1 == LinearUnit.Picometers)
                {
                    result = true;
                }
                else if (unit1 == LinearUnit.Angstroms && (unit2 == LinearUnit.Nanometers || unit2 == LinearUnit.Micrometers))
                {
                    result = true;
                }
                else if (unit1 == LinearUnit.Nanometers && (unit2 == LinearUnit.Micrometers || unit2 == LinearUnit.Millimeters))
                {
                    result = true;
                }
                else if (unit1 == LinearUnit.Micrometers && (unit2 == LinearUnit.Millimeters || unit2 == LinearUnit.Meters))
                {
                    result = true;

                }
                else if (unit1 == LinearUnit.Millimeters && unit2 == LinearUnit.Meters)
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion
    }
}
