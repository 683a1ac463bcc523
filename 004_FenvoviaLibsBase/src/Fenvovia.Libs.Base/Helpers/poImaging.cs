using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Image Helpers
    /// </summary>
    public class poImaging
    {
        /// <summary>
        /// Get the resized image size from the original using the pixelSize.
        /// </summary>
        /// <param name="original">Original Image</param>
        /// <param name="pixelSize">Pixel Width/Height (longest will be set to pixelSize)</param>
        /// <returns>Size object</returns>
        public static Size GetThumbnailSize(System.Drawing.Image original, int pixelSize = 160)
        {
            // Width and height.
            int originalWidth = original.Width;
            int originalHeight = original.Height;

            // Compute best factor to scale entire image based on larger dimension.
            double factor;
            // Square images take the height branch, which yields the same factor.
            if (originalWidth > originalHeight)
            {
                factor = (double)pixelSize / originalWidth;
            }
            else
            {
                factor = (double)pixelSize / originalHeight;
            }

            // The casts truncate toward zero. An 800x600 image with pixelSize 160 gives factor 0.2
            // and 160x120. A 50x100 image is scaled up to 80x160.
            return new Size((int)(originalWidth * factor), (int)(originalHeight * factor));
        }
        /// <summary>
        /// Convert Image to Byte Array
        /// </summary>
        /// <param name="imageIn">Image to convert.</param>
        /// <returns>Byte Array of imagein null of error.</returns>
        public static byte[] imageToByteArray(Image imageIn)
        {
            byte[] imageToByte = null;
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // Always encodes as JPEG whatever the source format, so transparency is lost.
                    // Any failure, including a null image, is swallowed and the result stays null.
                    imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                    imageToByte = ms.ToArray();
                }
            }
            catch (Exception)
            {
            }
            return imageToByte;
        }
        /// <summary>
        /// Convert Byte Array to Image (Also caller to reset position if not reading from start.).
        /// </summary>
        /// <param name="byteArrayIn">Byte Array to read.</param>
        /// <returns>Image, null if error.</returns>
        public static Image byteArrayToImage(byte[] byteArrayIn)
        {
            Image returnImage = null;
            try
            {
                // The stream must stay open for the lifetime of the image.
                MemoryStream ms = new MemoryStream(byteArrayIn);
                // Any exception, such as null or non-image bytes, is swallowed and null is
                // returned.
                returnImage = Image.FromStream(ms);
            }
            catch (Exception)
            {
            }
            return returnImage;
        }
        /// <summary>
        /// Resize an image.
        /// </summary>
        /// <param name="image">Image to be resized</param>
        /// <param name="maxWidth">Maximum Width</param>
        /// <param name="maxHeight">Maximum Height</param>
        /// <param name="quality">quality 0-100 to determine the jpeg image quality.</param>
        /// <returns>Resized Bitmap</returns>
        public static Bitmap Resize(Bitmap image, int maxWidth, int maxHeight, int quality)
        {
            // Get the image's original width and height
            int originalWidth = image.Width;
            int originalHeight = image.Height;

            // To preserve the aspect ratio
            float ratioX = (float)maxWidth / (float)originalWidth;
            float ratioY = (float)maxHeight / (float)originalHeight;
            // The smaller ratio makes both sides fit. For example, 1000x500 into 300x300 gives
            // ratioX 0.3 and ratioY 0.6, so the result is 300x150. Images smaller than the bounds
            // are enlarged.
            float ratio = Math.Min(ratioX, ratioY);

            // New width and height based on aspect ratio
            int newWidth = (int)(originalWidth * ratio);
            // The casts truncate toward zero, so a very thin image can get a zero side, which the
            // Bitmap constructor rejects.
            int newHeight = (int)(originalHeight * ratio);

            // Convert other formats (including CMYK) to RGB.
            Bitmap newImage = new Bitmap(newWidth, newHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Draws the image in the specified size with quality mode set to HighQuality
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                // The source is stretched to fill the computed size. The target bitmap is 24bpp
                // and has no alpha channel.
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }
            // Get an ImageCodecInfo object that represents the JPEG codec.
            ImageCodecInfo imageCodecInfo = GetEncoderInfo(ImageFormat.Jpeg);

            // Create an Encoder object based on the GUID
            // for the Quality parameter category.
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object.
            // An EncoderParameters object has an array of EncoderParameter
            // objects. In this case, there is only one
            // EncoderParameter object in the array.
            EncoderParameters myEncoderParameters = new EncoderParameters(1);

            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (long)quality);
            myEncoderParameters.Param[0] = myEncoderParameter;

            return newImage;
        }

        /// <summary>
        /// Helper function to Encode Format
        /// </summary>
        /// <param name="format">Image Format to be encoded.</param>
        /// <returns>ImageCodecInfo'</returns>
        public static ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            // SingleOrDefault returns null when no installed encoder matches and throws if more
            // than one does.
            return ImageCodecInfo.GetImageEncoders()
                .SingleOrDefault(c => c.FormatID == format.Guid);
        }
    }
}
