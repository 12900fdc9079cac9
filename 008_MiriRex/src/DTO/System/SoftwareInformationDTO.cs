/*
 * Identifies a software build by product, variant, release stadium and version, with a multi-line
 * ToString and a field-by-field Equals.
 */
using System;
using Helper_Versioning.DataTypes;
using SoftwareRelease = Helper_Versioning.DataTypes.SoftwareRelease;

namespace MiriRex.DTO.System {
    [Serializable]
    public class SoftwareInformationDTO {
        public SoftwareVersionNumberDTO Version { get; set; }
        public ProductVariant ProductVariant { get; set; }
        public SoftwareRelease.ReleaseStadium Stadium { get; set; }
        public Product Product { get; set; }

        /// <summary>
        /// Builds four lines, for example "Product: X", "\n Version: 1.2.3", then Stadium and
        /// Variant.
        /// </summary>
        public override string ToString() {
            string lReturn = "";
            lReturn += "Product: " + Product.ToString();
            lReturn += "\n Version: " + Version;
            lReturn += "\n Stadium: " + Stadium.ToString();
            lReturn += "\n Variant: " + ProductVariant;
            return lReturn;
        }

        #region Equals

        /// <summary>
        /// Version counts as equal only when CompareTo returns 0, which needs Major, Minor and
        /// FixLevel all to match.
        /// </summary>
        public bool Equals(SoftwareInformationDTO pOther) {
            if(pOther == null) return false;
            if(this.Stadium != pOther.Stadium) return false;
            if(this.Product != pOther.Product) return false;
            if(this.ProductVariant != pOther.ProductVariant) return false;
            if(this.Version.CompareTo(pOther.Version) != 0) return false;
            return true;
        }

        #endregion
    }
}
