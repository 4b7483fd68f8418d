/*
 * Holds an angle as a plain degree value, made only through FromDegrees; the value is never
 * normalized or range-checked.
 */
namespace Rendario.Applications.Perseus.Base.Types
{
    /// <summary>
    /// An angle in degrees.
    /// </summary>
    public class Angle
    {
        private Angle(double degrees)
        {
            this.Degrees = degrees;
        }

        public double Degrees { get; private set; }

        public static Angle FromDegrees(double degrees)
        {
            return new Angle(degrees);
        }
    }
}
