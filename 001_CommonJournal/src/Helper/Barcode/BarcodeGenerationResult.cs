/*
 * Holds a generated barcode image in a form XmlSerializer can store. The Bitmap itself is excluded
 * from XML, and a byte-array property written as the "AsBitmapSerialized" element carries it
 * instead: reading the property encodes the image to BMP, and writing it decodes the bytes back.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;

namespace Common_Journal.Helper.Barcode
{
    [System.Serializable]
    public class BarcodeGenerationResult
    {
        /// <summary>
        /// This is the generated barcode - well as a graphic object
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Bitmap AsBitmap { get; set; }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlElement(ElementName = "AsBitmapSerialized")]
        public byte[] AsBitmapSerialized
        {
            get
            {
                // Each read re-encodes the whole image into a new array, and a missing image
                // serializes as null.
                if (AsBitmap == null) return null;
                using (MemoryStream ms = new MemoryStream())
                {
                    AsBitmap.Save(ms, ImageFormat.Bmp);
                    return ms.ToArray();
                }
            }
            set
            {
                if (value == null)
                {
                    AsBitmap = null;
                    return;
                }
                using (MemoryStream ms = new MemoryStream(value))
                using (Bitmap decoded = new Bitmap(ms))
                {
                    // A GDI+ Bitmap loaded from a stream needs that stream to stay open for as
                    // long as the Bitmap lives, so the decoded image is copied into a new Bitmap
                    // before the stream is disposed.
                    AsBitmap = new Bitmap(decoded);
                }
            }
        }
    }
}
