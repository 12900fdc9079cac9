/*
 * One VAT bucket: net, gross and tax amounts for a VAT ID. Each amount is rounded to five decimal
 * places on every assignment, including the += used when AmountsPerVatID aggregates. ToString
 * lists only the non-zero amounts after the ID.
 */
using System;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General
{
    [Serializable]
    public class VatAmount
    {
        private decimal mExclVat;
        private decimal mInclVat;
        private decimal mVat;

        public VatAmount(VatAmount pVat)
        {
            if (pVat == null)
            {
                // A null source leaves a zero-valued instance with id 0 instead of throwing.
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
            // Math.Round with the default midpoint mode rounds half to even: 1.234565 becomes
            // 1.23456, while 1.234575 becomes 1.23458.
            set { mExclVat = Math.Round(value, 5); }
        }

        [DefaultValue(0)]
        public decimal incl_vat
        {
            get { return mInclVat; }
            set { mInclVat = Math.Round(value, 5); }
        }

        [DefaultValue(0)]
        public decimal vat
        {
            get { return mVat; }
            set { mVat = Math.Round(value, 5); }
        }

        public override string ToString()
        {
            var retVal = "";
            // Example: id 1 with excl 100, incl 119, vat 19 gives "ID 1 exclVat: 100 inclVat: 119
            // vat: 19"; id 5 with excl 50, incl 50, vat 0 gives "ID 5 exclVat: 50 inclVat: 50".
            retVal += "ID " + id;
            if (excl_vat != 0)
            {
                retVal += " exclVat: " + excl_vat;
            }
            if (incl_vat != 0)
            {
                retVal += " inclVat: " + incl_vat;
            }
            if (vat != 0)
            {
                retVal += " vat: " + vat;
            }
            return retVal;
        }
    }
}
