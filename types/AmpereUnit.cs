namespace Rendario.Types
{
    /// <summary>
    /// The units of a beam current; the base unit is the picoamp.
    /// </summary>
    public class AmpereUnit : UnitBase<AmpereUnit, Ampere>
    {
        public static readonly AmpereUnit Picoamp = new AmpereUnit("pA", 1);
        public static readonly AmpereUnit Nanoamp = new AmpereUnit("nA", 1e3);
        public static readonly AmpereUnit Microamp = new AmpereUnit("µA", 1e6);

        private AmpereUnit(string symbol, double factor)
            : base(symbol, factor)
        {
        }
    }
}
