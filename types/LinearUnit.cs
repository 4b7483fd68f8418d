/*
 * Defines the fixed set of Length units as shared instances, each pairing its symbol with its size
 * in picometers; since the constructor is private, these six are the only LinearUnit instances, so
 * units compare by reference.
 */
namespace Rendario.Types
{
    /// <summary>
    /// The units of a Length; the base unit is the picometer.
    /// </summary>
    public class LinearUnit : UnitBase<LinearUnit, Length>
    {
        public static readonly LinearUnit Picometers = new LinearUnit("pm", 1);
        public static readonly LinearUnit Angstroms = new LinearUnit("Å", 1e2);
        public static readonly LinearUnit Nanometers = new LinearUnit("nm", 1e3);
        public static readonly LinearUnit Micrometers = new LinearUnit("µm", 1e6);
        public static readonly LinearUnit Millimeters = new LinearUnit("mm", 1e9);
        public static readonly LinearUnit Meters = new LinearUnit("m", 1e12);

        private LinearUnit(string symbol, double factor)
            : base(symbol, factor)
        {
        }
    }
}
