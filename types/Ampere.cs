namespace Rendario.Types
{
    /// <summary>
    /// A beam current, shown in pA, nA or µA.
    /// </summary>
    public class Ampere : Quantity<AmpereUnit, Ampere>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Ampere(double value, AmpereUnit unit)
            : base(value, unit)
        {
        }
    }
}
