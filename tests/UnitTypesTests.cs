/*
 * Checks the unit types from both directions: ToString on a quantity picks a unit and writes value
 * and symbol, and ParseForValueAndUnit reads that text back into a value and the matching unit
 * instance. Percentage is checked separately, and one test shows that both directions follow the
 * current culture.
 */
namespace Rendario.Types.Tests
{
    using System;
    using System.Globalization;
    using Xunit;

    /// <summary>
    /// The unit types as the converters use them: ToString picks the unit, and the converters parse
    /// that text back with ParseForValueAndUnit to learn which unit was picked.
    /// </summary>
    public class UnitTypesTests
    {
        public UnitTypesTests()
        {
            // xUnit builds a new instance for each test, so this resets the culture every time;
            // the expected strings rely on a period as decimal separator, and the German-culture
            // test would otherwise leak its comma.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// Units are compared with Assert.Same because each unit is one shared instance; values are
        /// compared to nine decimal places after formatting with up to four decimals.
        /// </summary>
        private static void AssertRoundTrip<TUnit, TValue>(Quantity<TUnit, TValue> quantity, TUnit expectedUnit, double expectedValue)
            where TUnit : UnitBase<TUnit, TValue>
        {
            TUnit unit;
            double value;
            Assert.True(UnitBase<TUnit, TValue>.ParseForValueAndUnit(quantity.ToString("0.####"), out value, out unit));
            Assert.Same(expectedUnit, unit);
            Assert.Equal(expectedValue, value, 9);
        }

        [Fact]
        public void EachFamilyParsesItsOwnTextBackToTheChosenUnitAndValue()
        {
            // 2500 pm is 0.0025 µm but 2.5 nm, so nanometers is the largest unit reaching one.
            AssertRoundTrip(new Length(2500, LinearUnit.Picometers), LinearUnit.Nanometers, 2.5);
            // 0.3 nm falls below one, so the text drops to angstroms: 300 pm divided by 100 gives
            // 3.
            AssertRoundTrip(new Length(0.3, LinearUnit.Nanometers), LinearUnit.Angstroms, 3);
            AssertRoundTrip(new Length(1500, LinearUnit.Millimeters), LinearUnit.Meters, 1.5);
            AssertRoundTrip(new Angle(-90, AngleUnit.Degrees), AngleUnit.Degrees, -90);
            AssertRoundTrip(new Ampere(1.2, AmpereUnit.Microamp), AmpereUnit.Microamp, 1.2);
            // 0.05 nA is below one, so picoamps are chosen and the value becomes 50.
            AssertRoundTrip(new Ampere(0.05, AmpereUnit.Nanoamp), AmpereUnit.Picoamp, 50);
            AssertRoundTrip(new Dwell(0.25, TimeUnit.Seconds), TimeUnit.MilliSeconds, 250);
            AssertRoundTrip(new Dwell(3, TimeUnit.Seconds), TimeUnit.Seconds, 3);
        }

        [Fact]
        public void ToStringTakesTheLargestUnitWithAMagnitudeOfAtLeastOne()
        {
            // Exactly one is enough to move up a unit: 999 nm stays, 1000 nm becomes 1 µm, and a
            // negative sign does not change the choice.
            Assert.Equal("999 nm", new Length(999, LinearUnit.Nanometers).ToString("0.#"));
            Assert.Equal("1 µm", new Length(1000, LinearUnit.Nanometers).ToString("0.#"));
            Assert.Equal("-1 µm", new Length(-1000, LinearUnit.Nanometers).ToString("0.#"));
            Assert.Equal("999 ns", new Dwell(0.999, TimeUnit.MicroSeconds).ToString("0.#"));
            Assert.Equal("1 µs", new Dwell(0.001, TimeUnit.MilliSeconds).ToString("0.#"));
            // Below the smallest unit, and zero, are written in the smallest unit.
            Assert.Equal("0.5 pm", new Length(0.5, LinearUnit.Picometers).ToString("0.#"));
            Assert.Equal("0 pA", new Ampere(0, AmpereUnit.Microamp).ToString("0.#"));
        }

        [Fact]
        public void ToStringWithAUnitWritesTheValueInThatUnit()
        {
            var length = new Length(1.5, LinearUnit.Micrometers);

            // Passing a unit skips the automatic choice; 1.5 µm is 1.5e6 pm, which gives 1500 nm
            // or 0.0015 mm.
            Assert.Equal("1500 nm", length.ToString("0.#", LinearUnit.Nanometers));
            Assert.Equal("0.0015 mm", length.ToString("0.####", LinearUnit.Millimeters));
            Assert.Equal(1500, length.GetValue(LinearUnit.Nanometers), 9);
        }

        [Fact]
        public void ParseForValueAndUnitTellsAUnitFromABareNumberFromJunk()
        {
            LinearUnit unit;
            double value;

            // Surrounding spaces are ignored, and no space is needed between number and symbol.
            Assert.True(UnitBase<LinearUnit, Length>.ParseForValueAndUnit(" 2.5nm ", out value, out unit));
            Assert.Same(LinearUnit.Nanometers, unit);
            Assert.Equal(2.5, value);
            // The longest symbol that ends the text wins: millimeters, not meters.
            Assert.True(UnitBase<LinearUnit, Length>.ParseForValueAndUnit("5 mm", out value, out unit));
            Assert.Same(LinearUnit.Millimeters, unit);

            // A bare number returns false but still hands back its value, whereas junk leaves NaN,
            // so callers can tell the two apart.
            Assert.False(UnitBase<LinearUnit, Length>.ParseForValueAndUnit("3", out value, out unit));
            Assert.Null(unit);
            Assert.Equal(3, value);

            // Symbols that are not LinearUnit symbols count as junk here.
            foreach (var junk in new[] { "", "nm", "abc", "5 kg", "5 s" })
            {
                Assert.False(UnitBase<LinearUnit, Length>.ParseForValueAndUnit(junk, out value, out unit));
                Assert.Null(unit);
                Assert.True(double.IsNaN(value), junk);
            }
        }

        [Fact]
        public void NumbersAreWrittenAndReadInTheCurrentCulture()
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            TimeUnit unit;
            double value;

            // 2500 µs is 2.5 ms, written with the German comma and read back the same way.
            Assert.Equal("2,5 ms", new Dwell(2500, TimeUnit.MicroSeconds).ToString("0.##"));
            Assert.True(UnitBase<TimeUnit, Dwell>.ParseForValueAndUnit("2,5 ms", out value, out unit));
            Assert.Equal(2.5, value);
        }

        [Fact]
        public void PercentageReadsANumberWithAnOptionalSignAndWritesItBack()
        {
            // Whitespace and the percent sign are optional; 12.345 written with two decimals
            // rounds to 12.35.
            Assert.Equal(12.5, new Percentage(" 12.5 %").RawValue);
            Assert.Equal(12.5, new Percentage("12.5").RawValue);
            Assert.Equal("12.35 %", new Percentage("12.345%").ToString("0.##"));
            Assert.True(double.IsNaN(new Percentage("NaN").RawValue));
            // Non-numeric text, including a lone percent sign, throws FormatException; only the
            // text NaN yields NaN.
            Assert.Throws<FormatException>(() => new Percentage("twelve %"));
            Assert.Throws<FormatException>(() => new Percentage("%"));
        }
    }
}
