namespace Rendario.Applications.Perseus.Common.Views.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;
    using D = System.Drawing;

    /// <summary>
    /// Converts a System.Drawing.Bitmap into a WPF ImageSource for binding.
    /// </summary>
    [ValueConversion(typeof(Object), typeof(ImageSource))]
    public class BitmapImageSourceConverter : ImageSourceConverter, IValueConverter
    {
        #region ImageSourceConverter overrides (handled automatically)

        /// <summary>
        /// Bitmaps are reported as convertible so that ImageSourceConverter accepts them as a
        /// source.
        /// </summary>
        public override Boolean CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            // Check if it is a bitmap from drawing ...
            if (sourceType == typeof(D.Bitmap))
            {
                // Voilà, it is a drawing bitmap
                return true;
            }
            else
            {
                // No, let the converter to check if it is able to bitmap image out of the source object.
                return base.CanConvertFrom(context, sourceType);
            }
        }

        #endregion

        #region IValueConverter Members

        Object IValueConverter.Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            try
            {
                // No source object is provided ...
                if (value == null)
                {
                    // ... and so there is no image.
                    return null;
                }

                // Check if the provided image is a drawing bitmap ...
                if (value is D.Bitmap)
                {
                    // ... convert the drawing bitmap to its source ...
                    var bitmap = value as D.Bitmap;
                    // The bitmap is re-encoded as PNG into memory, and the stream is rewound so
                    // the decoder reads from the start.
                    var stream = new System.IO.MemoryStream();
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;
                    // ... and give it back as a WPF bitmap.
                    return this.ConvertFrom(null, culture, stream);
                }

            }
            catch
            {
                throw;
            }

            // Nothing bittmap to convert ...
            return null;
        }

        Object IValueConverter.ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Images cannot be converted back.
            throw new NotSupportedException();
        }

        #endregion

    }
}
