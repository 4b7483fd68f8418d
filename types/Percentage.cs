namespace Rendario.Types
{
    using System.Globalization;

    /// <summary>
    /// A percentage read from text such as "12.5 %".
    /// </summary>
    public class Percentage
    {
        /// <summary>
        /// Reads a number in the current culture with an optional trailing "%"; other text throws
        /// a FormatException.
        /// </summary>
        public Percentage(string text)
        {
            text = text.Trim();
            if (text.EndsWith("%"))
            {
                text = text.Substring(0, text.Length - 1);
            }

            this.RawValue = double.Parse(text, NumberStyles.Float, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Gets the number, 12.5 for "12.5 %".
        /// </summary>
        public double RawValue { get; private set; }

        /// <summary>
        /// Writes the number formatted in the current culture, a space and "%".
        /// </summary>
        public string ToString(string format)
        {
            return this.RawValue.ToString(format, CultureInfo.CurrentCulture) + " %";
        }
    }
}
