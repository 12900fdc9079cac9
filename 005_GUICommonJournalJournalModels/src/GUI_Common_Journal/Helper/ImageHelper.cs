/*
 * Loads images from a file path or a downloaded URI into standalone GDI+ bitmaps. ResizeImage
 * scales them to fit a box, and BitmapToBitmapSource turns them into frozen WPF images through an
 * in-memory PNG. The methods chain: load, then resize, then convert.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Media.Imaging;

namespace GUI_Common_Journal.Helper
{
    /// <summary>
    /// Loads receipt logos from a file or a web link and turns them into WPF images.
    /// </summary>
    public static class ImageHelper
    {
        public static Bitmap String2Bitmap(string pPath)
        {
            // Copying into a new Bitmap lets the source image be disposed, which releases the file
            // that Image.FromFile keeps open.
            using (var image = Image.FromFile(pPath))
            {
                return new Bitmap(image);
            }
        }

        public static Bitmap Uri2Bitmap(Uri pUri)
        {
            // Image.FromStream needs its stream for the image's lifetime, so the image is copied
            // before the stream and client are disposed.
            using (var client = new WebClient())
            using (var stream = new MemoryStream(client.DownloadData(pUri)))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// Scales the image to fit into pWidth x pHeight, keeping its aspect ratio.
        /// </summary>
        public static Bitmap ResizeImage(Bitmap pImage, int pWidth, int pHeight)
        {
            if (pImage == null)
            {
                return null;
            }
            // The smaller ratio wins so that both sides fit; e.g. 400x200 into 100x100 gives scale
            // 0.25 and a 100x50 result. Smaller images are enlarged the same way.
            double scale = Math.Min((double)pWidth / pImage.Width, (double)pHeight / pImage.Height);
            // The casts truncate, and Math.Max keeps each side at least one pixel.
            var size = new Size(Math.Max(1, (int)(pImage.Width * scale)), Math.Max(1, (int)(pImage.Height * scale)));
            return new Bitmap(pImage, size);
        }

        public static BitmapSource BitmapToBitmapSource(Bitmap pBitmap)
        {
            using (var stream = new MemoryStream())
            {
                pBitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                // Save leaves the position at the end; rewinding lets the decoder read from the
                // start.
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the stream can be disposed on
                // return; Freeze makes the image usable from other threads.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
    }
}
