/*
 * One amount set for a VAT id, holding net, gross and tax values. Each setter rounds to five
 * decimals with Math.Round's default to-even rule, so a value exactly halfway, such as 1.234565,
 * becomes 1.23456. The backing fields make this rounding apply to direct sets, to copies and to
 * AmountsPerVatID merges alike.
 */
using System;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Taxonomie.Current.General
{
    [Serializable]
    public class VatAmount
    {
        private decimal mExclVat;
        private decimal mInclVat;
        private decimal mVat;

        /// <summary>
        /// A null source leaves every value at zero.
        /// </summary>
        public VatAmount(VatAmount pVat)
        {
            if (pVat == null)
            {
                return;
            }
            id = pVat.id;
            incl_vat = pVat.incl_vat;
            excl_vat = pVat.excl_vat;
            vat = pVat.vat;
        }
        public VatAmount()
        {
     
        }

        public long id { get; set; }

        [DefaultValue(0)]
        public decimal excl_vat
        {
            get { return mExclVat; }
            set { mExclVat = Math.Round(value,5); }
        }

        [DefaultValue(0)]
        public decimal incl_vat
        {
            get { return mInclVat; }
            set { mInclVat = Math.Round(value,5); }
        }
        [DefaultValue(0)]
        public decimal vat
        {
            get { return mVat; }
            set { mVat = Math.Round(value,5); }
        }

        /// <summary>
        /// Zero-valued amounts are left out. id 2, excl 10, vat 0 gives "ID 2 exclVat: 10" followed
        /// by the gross part if that is non-zero.
        /// </summary>
        public override string ToString()
        {
            string returnVal = "";
            returnVal += "ID " + id;
            if (excl_vat!=0)
            {
                returnVal += " exclVat: " + excl_vat;
            }

            if (incl_vat != 0)
            {
                returnVal += " inclVat: " + incl_vat;
            }
            if (vat != 0)
            {
                returnVal += " vat: " + vat;
            }

            return returnVal;
        }
    }
}
