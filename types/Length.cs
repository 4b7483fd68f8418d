namespace Rendario.Types
{
    /// <summary>
    /// A length, shown in pm, Å, nm, µm, mm or m.
    /// </summary>
    public class Length : Quantity<LinearUnit, Length>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Length(double value, LinearUnit unit)
            : base(value, unit)
        {
        }
    }
}
