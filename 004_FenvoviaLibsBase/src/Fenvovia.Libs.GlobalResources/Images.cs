using System.Drawing;

namespace Fenvovia.Libs.GlobalResources
{
    /// <summary>
    /// Image of the resources: a blank (transparent) placeholder of the image's size
    /// </summary>
    public class poImageResource
    {
        private readonly int width;
        private readonly int height;
        private Bitmap image;

        public poImageResource(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Image GetImage()
        {
            if (image == null)
            {
                image = new Bitmap(width, height);
            }
            return image;
        }
    }

    /// <summary>
    /// Images of the base library
    /// </summary>
    public static class Images
    {
        public static class Base
        {
            public static readonly poImageResource poLocked_16 = new poImageResource(16, 16);
        }

        public static class ReportStyles
        {
            public static readonly poImageResource Locked_1616 = new poImageResource(16, 16);
        }
    }

    /// <summary>
    /// Icons of the action logger items
    /// </summary>
    public static class poCalneniaResources
    {
        private static readonly poImageResource warning = new poImageResource(16, 16);
        private static readonly poImageResource error = new poImageResource(16, 16);
        private static readonly poImageResource information = new poImageResource(16, 16);

        public static Bitmap Warning_PKA340364 { get { return (Bitmap)warning.GetImage(); } }
        public static Bitmap Error_PKA344565 { get { return (Bitmap)error.GetImage(); } }
        public static Bitmap Information_PKA040363 { get { return (Bitmap)information.GetImage(); } }
    }
}
