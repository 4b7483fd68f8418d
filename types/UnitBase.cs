namespace Rendario.Types
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Base of the unit classes. Each unit is a single shared instance, a public static field of
    /// its unit class, with its symbol and its factor to the family's base unit, the smallest unit
    /// of the family.
    /// </summary>
    /// <typeparam name="TUnit">The unit class itself.</typeparam>
    /// <typeparam name="TValue">The quantity that is measured in these units.</typeparam>
    public abstract class UnitBase<TUnit, TValue> where TUnit : UnitBase<TUnit, TValue>
    {
        #region Fields

        /// <summary>
        /// The units of the family, smallest first; read on first use, once TUnit has set its
        /// static fields.
        /// </summary>
        private static TUnit[] units;

        #endregion Fields

        /// <summary>
        /// Constructor
        /// </summary>
        protected UnitBase(string symbol, double factor)
        {
            this.Symbol = symbol;
            this.Factor = factor;
        }

        #region Properties

        /// <summary>
        /// Gets the symbol written after a value, for example "nm".
        /// </summary>
        public string Symbol { get; private set; }

        /// <summary>
        /// Gets how many of the family's base unit make one of this unit.
        /// </summary>
        public double Factor { get; private set; }

        /// <summary>
        /// Gets the units of the family, smallest first.
        /// </summary>
        internal static TUnit[] Units
        {
            get
            {
                if (units == null)
                {
                    units = typeof(TUnit).GetFields(BindingFlags.Public | BindingFlags.Static)
                        .Where(info => info.FieldType == typeof(TUnit))
                        .Select(info => (TUnit)info.GetValue(null))
                        .OrderBy(unit => unit.Factor)
                        .ToArray();
                }

                return units;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Reads a number in the current culture, optional spaces and an optional symbol of this
        /// family, for example "2.5 nm". Returns true with the value and the unit when both are
        /// present; false with the value and a null unit for a bare number; false with NaN and a
        /// null unit for anything else.
        /// </summary>
        public static bool ParseForValueAndUnit(string text, out double value, out TUnit unit)
        {
            string number = text.Trim();

            // The longest symbol that ends the text wins, so "5 mm" is read as millimeters, not
            // as "5 m" followed by meters.
            unit = Units.Where(candidate => number.EndsWith(candidate.Symbol, StringComparison.Ordinal))
                .OrderByDescending(candidate => candidate.Symbol.Length)
                .FirstOrDefault();
            if (unit != null)
            {
                number = number.Substring(0, number.Length - unit.Symbol.Length);
            }

            if (!double.TryParse(number, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                value = double.NaN;
                unit = null;
                return false;
            }

            return unit != null;
        }

        #endregion Methods
    }
}
