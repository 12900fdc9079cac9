using DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    /// <summary>
    /// Version, variant and stadium are filled from app settings by AppConfigHelper; Product is not
    /// set there and stays DALNETEC.
    /// </summary>
    public class SoftwareInformation
    {
        public SoftwareVersionNumber Version { get; set; }
        public ProductVariant ProductVariant { get; set; }
        public ReleaseStadium Stadium { get; set; }
        public Product Product { get; set; }

        public override string ToString()
        {
            string Ret = "";
            Ret += "Product: " + Product;
            Ret += "\n Version: " + Version;
            Ret += "\n Stadium: " + Stadium;
            Ret += "\n Variant: " + ProductVariant;

            return Ret;
        }
    }
}
