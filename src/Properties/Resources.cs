/*
 * Supplies the program's images as 16 by 16 bitmaps of one solid colour; each property read builds
 * a new bitmap, and all four properties use the same colour.
 */
using System.Drawing;

namespace FEZConfig.Properties
{
    /// <summary>
    /// The program's art. Each image is a blank placeholder of one plain colour.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank(Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The Graphics object is disposed right after filling, leaving the bitmap in that
                // one colour.
                graphics.Clear(color);
            }
            return bitmap;
        }

        internal static Bitmap BackGround8 { get { return Blank(Color.FromArgb(40, 56, 80)); } }
        internal static Bitmap Spider0 { get { return Blank(Color.FromArgb(40, 56, 80)); } }
        internal static Bitmap Spider2 { get { return Blank(Color.FromArgb(40, 56, 80)); } }
        internal static Bitmap SpiderII2 { get { return Blank(Color.FromArgb(40, 56, 80)); } }
    }
}
