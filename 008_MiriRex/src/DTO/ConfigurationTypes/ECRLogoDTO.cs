namespace MiriRex.DTO.ConfigurationTypes
{
    using global::System;
    using global::System.Drawing;
    using global::System.Drawing.Imaging;
    using global::System.IO;

    using MiriRex.DTO.Configuration;
    using MiriRex.Helper;



    /// <summary>
    /// DTO class to save logos
    /// </summary>
    public class ECRLogoDTO : IEquatable<ECRLogoDTO>
    {
        /// <summary>
        /// get or set the ecr logo ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// gets or sets the filename of the graphic
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// gets or sets the actual logo as equivalent to byte array
        /// </summary>
        public byte[] AsByteArray { get; set; }

        /// <summary>
        /// Base copy constructor
        /// </summary>
        /// <param name="pOther">ECRLogoDTO to copy</param>
        public ECRLogoDTO(ECRLogoDTO pOther)
        {
            // A null source leaves every property at its default instead of throwing, so callers
            // get an empty logo rather than an exception.
            if (pOther == null)
            {
                return;
            }

            // The byte array is shared by reference, not cloned; changing its contents through one
            // instance changes the other.
            this.AsByteArray = pOther.AsByteArray;
            this.Filename = pOther.Filename;
            this.ID = pOther.ID;
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        /// <param name="pFilename">the file to read</param>
        public ECRLogoDTO(string pFilename)
        {
            // Checked first so a missing file gives an ArgumentException rather than the exception
            // Bitmap raises for a bad path.
            if (!File.Exists(pFilename))
            {
                throw new ArgumentException("Logo does not exist");
            }

            this.Filename = pFilename;
            // The bitmap is disposed right after conversion so the file handle is released and the
            // file can be moved or deleted afterwards.
            using (Bitmap fileBitmap = new Bitmap(pFilename))
            {
                this.AsByteArray = ImageHelper.ConvertBitmapToByteArray(fileBitmap);
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public ECRLogoDTO() { }

        /// <summary>
        /// Returns true if it is equal to the other instance
        /// </summary>
        /// <param name="pObj">The other instance</param>
        /// <returns>true if it is equal to the other instance</returns>
        public override bool Equals(object pObj)
        {
            return this.Equals(pObj as ECRLogoDTO);
        }

        /// <summary>
        /// Returns true if it is equal to the other DTO
        /// </summary>
        /// <param name="pOther">The other DTO</param>
        /// <returns>true if it is equal to the other DTO</returns>
        public bool Equals(ECRLogoDTO pOther)
        {
            // A null argument, or an object that is not an ECRLogoDTO passed through
            // Equals(object), compares unequal.
            if (pOther == null)
            {
                return false;
            }

            if (this.ID != pOther.ID)
            {
                return false;
            }

            // Equality uses only ID and Filename; two logos with different image bytes but the
            // same ID and name count as equal. GetHashCode is not overridden, so hash-based
            // collections do not follow this rule.
            if (this.Filename != pOther.Filename)
            {
                return false;
            }

            return true;
        }
    }
} // namespace MiriRex.DTO.ConfigurationTypes
