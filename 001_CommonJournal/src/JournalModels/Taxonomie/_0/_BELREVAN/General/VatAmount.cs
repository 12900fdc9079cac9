/*
 * Holds one amount split into net (excl_vat), gross (incl_vat) and tax (vat) parts. Each setter
 * rounds to five decimal places, so the stored values never carry more precision than that. The
 * copy constructor takes over the ID and all three parts from another instance. ToString lists the
 * ID and then only the parts that are non-zero.
 */
using System;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General {
    [Serializable]
    public class VatAmount
    {
        private decimal mExclVat;
        private decimal mInclVat;
        private decimal mVat;

        #region Constructors

        /// <summary>
        /// Copies the values of the given VatAmount
        /// </summary>
        /// <param name="pVat"></param>
        public VatAmount(VatAmount pVat)
        {
            // A null source leaves id at 0 and every amount at zero, the same result as the
            // parameterless constructor.
            if (pVat == null) { return; }
            this.id = pVat.id;
            this.incl_vat = pVat.incl_vat;
            this.excl_vat = pVat.excl_vat;
            this.vat = pVat.vat;
        }

        #endregion Constructors

        public VatAmount() {
        }

        /// <summary>
        /// id (integer expected)
        /// </summary>
        public Int64 id { get; set; }
        /// <summary>
        /// excl_vat
        /// </summary>
        [DefaultValue(0)]
        public decimal excl_vat {
            get { return mExclVat; }
            // Math.Round(decimal, int) rounds midpoints to even: 1.234565 becomes 1.23456, and
            // 1.234575 becomes 1.23458.
            set { mExclVat = Math.Round(value, 5); }
        }
        /// <summary>
        /// incl_vat
        /// </summary>
        [DefaultValue(0)]
        public decimal incl_vat {
            get { return mInclVat; }
            set { mInclVat = Math.Round(value, 5); }
        }
        /// <summary>
        /// vat
        /// </summary>
        [DefaultValue(0)]
        public decimal vat
        {
            get { return mVat; }
            set { mVat = Math.Round(value, 5); }
        }

        public override string ToString() {
            String stringResult = "";
            stringResult += "ID " + this.id;
            // Zero parts are left out, so an instance with id 3 and only vat 1.9 prints "ID 3 vat:
            // 1.9".
            if (this.excl_vat != 0) {
                stringResult += " exclVat: " + this.excl_vat;
            }
            if (this.incl_vat != 0)
            {
                stringResult += " inclVat: " + this.incl_vat;
            }
            if (this.vat != 0)
            {
                stringResult += " vat: " + this.vat;
            }
            return stringResult;
        }
    }
}
