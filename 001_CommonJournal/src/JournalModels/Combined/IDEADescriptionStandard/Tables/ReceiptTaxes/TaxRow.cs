/*
 * Holds one tax line of a receipt: a rate with its net, tax and gross amounts, the receipt it
 * belongs to, its origin type and a tax ID. The copy constructor, HasValues and ReverseValues let
 * lists of these rows be merged, filtered for content and sign-flipped.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes
{
    /// <summary>
    /// A Information Row.
    /// Here tax rates will be assigned to the cheque.
    /// </summary>
    public class TaxRow : AMDIdeaBaseRow
    {
        public TaxRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null) : base(pDateTime, pDataOrigin, pClerk) { }

        /// <summary>
        /// Copies the base fields, the receipt key, the three amounts and the rate; Type and TaxID
        /// keep their defaults, and the rate passes through the rounding setter again.
        /// </summary>
        public TaxRow(TaxRow pOther) : this(pOther.DateTime, pOther.DataOrigin, pOther.Clerk) {
            FkReceiptID = pOther.FkReceiptID;
            NetAmount = pOther.NetAmount;
            GrossAmount = pOther.GrossAmount;
            TaxAmount = pOther.TaxAmount;
            Rate = pOther.Rate;
        }

        /// <summary>
        /// Parameterless form with DateTime.MinValue, an empty origin and no clerk, for code that
        /// fills the properties afterwards.
        /// </summary>
        public TaxRow() : base(DateTime.MinValue,"",null) { }

        private decimal mRate;
        /// <summary>
        /// the rate
        /// </summary>
        public decimal Rate {
            get {
                return mRate;
            }
            set {
                // Rounds to two decimals with halves away from zero, so 19.125 becomes 19.13 and
                // -7.005 becomes -7.01; every rate comparison elsewhere sees only the rounded
                // value.
                mRate = Math.Round(value,2,MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Tax Amount
        /// </summary>
        public decimal TaxAmount { get; set; }

        /// <summary>
        /// Gross Value:
        /// </summary>
        public decimal GrossAmount { get; set; }

        /// <summary>
        /// Net-Worth:
        /// </summary>
        public decimal NetAmount { get; set; }

        private long mFkReceiptID;
        public long FkReceiptID {
            get {
                return mFkReceiptID;
            }
            set {
                mFkReceiptID = value;
            }
        }

        private TaxRowOriginType mType;
        public TaxRowOriginType Type
        {
            get {
                return mType;
            }
            set {
                mType = value;
            }
        }



        private int mTaxID;
        public int TaxID {
            get {
                return mTaxID;
            }
            set {
                mTaxID = value;
            }
        }

        public override string ToString() {
            return "Rate: " + Rate + " Gross: " + GrossAmount + " Net: " + NetAmount + " tax: " + TaxAmount;
        }


        /// <summary>
        /// True when any of the four numbers is non-zero, so a row with rate 19 and all amounts 0
        /// still counts as having values.
        /// </summary>
        public bool HasValues()
        {
            return Rate != 0 || TaxAmount != 0 || GrossAmount != 0 || NetAmount != 0;
        }

        /// <summary>
        /// Negates the three amounts but keeps Rate, so a rate lookup still finds the row; calling
        /// it twice restores the original values.
        /// </summary>
        public void ReverseValues()
        {
            TaxAmount *= -1;
            GrossAmount *= -1;
            NetAmount *= -1;
        }

        public override void AddCSVLine(string pCSVAsString) {
            throw new NotImplementedException();
        }
    }
}
