namespace Rendario.Types
{
    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Base of the quantities: converts a value between the units of its family and formats it.
    /// </summary>
    /// <typeparam name="TUnit">The unit class of the family.</typeparam>
    /// <typeparam name="TValue">The quantity class itself.</typeparam>
    public abstract class Quantity<TUnit, TValue> where TUnit : UnitBase<TUnit, TValue>
    {
        #region Fields

        /// <summary>
        /// The value in the family's base unit.
        /// </summary>
        private readonly double baseValue;

        #endregion Fields

        /// <summary>
        /// Constructor
        /// </summary>
        protected Quantity(double value, TUnit unit)
        {
            this.baseValue = value * unit.Factor;
        }

        #region Methods

        /// <summary>
        /// Gets the value in the given unit.
        /// </summary>
        public double GetValue(TUnit unit)
        {
            return this.baseValue / unit.Factor;
        }

        /// <summary>
        /// Writes the value in the largest unit in which its magnitude is at least 1, or in the
        /// smallest unit where there is none, for example "2.5 nm".
        /// </summary>
        public string ToString(string format)
        {
            var units = UnitBase<TUnit, TValue>.Units;
            var unit = units.LastOrDefault(candidate => Math.Abs(this.GetValue(candidate)) >= 1) ?? units[0];
            return this.ToString(format, unit);
        }

        /// <summary>
        /// Writes the value in the given unit: the number formatted in the current culture, a
        /// space and the symbol.
        /// </summary>
        public string ToString(string format, TUnit unit)
        {
            return this.GetValue(unit).ToString(format, CultureInfo.CurrentCulture) + " " + unit.Symbol;
        }

        #endregion Methods
    }
}
