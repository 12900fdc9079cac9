using System;
using Helper_Versioning.DataTypes.SoftwareRelease;

namespace Helper_Versioning.DataTypes
{
    /// <summary>
    /// A plain data holder. Product is never set by AppConfigHelper.GetSoftwareInformation, so it
    /// stays at its first value, DALNETEC.
    /// </summary>
    [Serializable]
    public class SoftwareInformation
    {
        public SoftwareVersionNumber Version { get; set; }

        public ProductVariant ProductVariant { get; set; }

        public ReleaseStadium Stadium { get; set; }

        public Product Product { get; set; }


        public override string ToString()
        {
            string data = "";
            data += "Product: " + Product;
            data += "\n Version: " + Version;
            data += "\n Stadium: " + Stadium;
            data += "\n Variant: " + ProductVariant;

            return data;
        }
    }
}
