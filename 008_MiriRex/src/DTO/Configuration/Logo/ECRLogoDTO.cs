/*
 * Describes one logo image by ID, file name and raw bytes. An instance can be empty, copied from
 * another one, or loaded from an image file, whose bitmap ImageHelper turns into bytes. Equality
 * and the hash code use only ID and file name, so two logos with different bytes but the same ID
 * and name compare equal.
 */
using System;
using System.Drawing;
using System.IO;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration.Logo
{
    public class ECRLogoDTO : IEquatable<ECRLogoDTO>
    {
        public long ID { get; set; }

        public string Filename { get; set; }

        public byte[] AsByteArray { get; set; } 

        public ECRLogoDTO(ECRLogoDTO pOther)
        {
            if (pOther == null)
                return;

            // Copies the array reference, so both instances share one byte buffer.
            AsByteArray = pOther.AsByteArray;
            Filename = pOther.Filename;
            ID = pOther.ID;
        }

        public ECRLogoDTO(string pFilename)
        {
            // A missing file throws before any property is set.
            if (!File.Exists(pFilename))
                throw new ArgumentException("Logo does not exist");

            Filename = pFilename;
   
            // The using block disposes the bitmap once its bytes have been taken.
            using (var wBitmap = new Bitmap(pFilename))
            {
                AsByteArray = ImageHelper.ConvertBitmapToByteArray(wBitmap);
            }
        }

        public ECRLogoDTO()
        {

        }

        /// <summary>
        /// Returns false for null and for objects of other types.
        /// </summary>
        public override bool Equals(object pObj)
        {
            var wOther = pObj as ECRLogoDTO;
            return wOther != null && Equals(wOther);
        }

        public override int GetHashCode()
        {
            // XORs the ID hash with the file name hash, and a null name counts as 0; the same two
            // fields as in Equals, so equal objects hash alike.
            return ID.GetHashCode() ^ (Filename == null ? 0 : Filename.GetHashCode());
        }

        public bool Equals(ECRLogoDTO pOther)
        {
            if(ID != pOther.ID)
            {
                return false;
            }
            if(Filename != pOther.Filename)
            {
                return false;
            }

            return true;
        }
    }
}
