namespace Rendario.Types
{
    /// <summary>
    /// An angle, shown in degrees.
    /// </summary>
    public class Angle : Quantity<AngleUnit, Angle>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Angle(double value, AngleUnit unit)
            : base(value, unit)
        {
        }
    }
}
