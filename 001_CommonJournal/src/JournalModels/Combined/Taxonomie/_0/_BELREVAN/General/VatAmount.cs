/*
 * One VAT amount line: an ID with net, gross and tax values. Each setter rounds to 5 decimal
 * places. The copy constructor leaves a zeroed entry with ID 0 when given null.
 */
using System;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General
{
    [Serializable]
    public class VatAmount
    {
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

        private decimal mExclVat;
        [DefaultValue(0)]
        public decimal excl_vat { get
            {
                return mExclVat;
            }
            set
            {
                // Math.Round rounds half to even here: 1.234565 becomes 1.23456, and 1.234575
                // becomes 1.23458.
                mExclVat = Math.Round(value, 5);
            }
        }

        private decimal mInclVat;
        [DefaultValue(0)]
        public decimal incl_vat { get
            {
                return mInclVat;
            }
            set
            {
                mInclVat = Math.Round(value, 5);
            }
        }

        private decimal mVat;
        [DefaultValue(0)]
        public decimal vat { get
            {
                return mVat;
            }
            set
            {
                mVat = Math.Round(value, 5);
            }
        }

        /// <summary>
        /// Zero values are left out, and numbers follow the current culture's format, e.g. "ID 2
        /// exclVat: 10 inclVat: 11.9 vat: 1.9".
        /// </summary>
        public override string ToString()
        {
            string lAsString = "";

            lAsString += "ID " + id.ToString();
            if (excl_vat != 0.0M)
            {
                lAsString += " exclVat: " + excl_vat.ToString();
            }

            if (incl_vat != 0.0M)
            {
                lAsString += " inclVat: " + incl_vat.ToString();
            }

            if (vat != 0.0M)
            {
                lAsString += " vat: " + vat.ToString();
            }

            return lAsString;
        }
    }
}
