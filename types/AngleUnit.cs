namespace Rendario.Types
{
    /// <summary>
    /// The units of an Angle.
    /// </summary>
    public class AngleUnit : UnitBase<AngleUnit, Angle>
    {
        public static readonly AngleUnit Degrees = new AngleUnit("°", 1);

        private AngleUnit(string symbol, double factor)
            : base(symbol, factor)
        {
        }
    }
}
