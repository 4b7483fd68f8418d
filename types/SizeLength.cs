namespace Rendario.Types
{
    /// <summary>
    /// A width and a height.
    /// </summary>
    public class SizeLength
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SizeLength(Length width, Length height)
        {
            this.Width = width;
            this.Height = height;
        }

        public Length Width { get; private set; }

        public Length Height { get; private set; }
    }
}
