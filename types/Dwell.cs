namespace Rendario.Types
{
    /// <summary>
    /// A dwell time, shown in ns, µs, ms or s.
    /// </summary>
    public class Dwell : Quantity<TimeUnit, Dwell>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Dwell(double value, TimeUnit unit)
            : base(value, unit)
        {
        }
    }
}
