/*
 * Models one payment entry of a receipt: its amount, payment type, entry type, optional name and a
 * conversion factor kept to two decimals. FkReceiptID links the entry to its receipt. Rows are
 * built fresh, copied whole or seeded from another row. The list and table code that aggregates
 * them can grow their Amount or flip its sign.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.LegalEntity.HTL;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow
{
    public class CashflowRow : AMDIdeaBaseRow
    {
        //real primary key of the receipt row
        public long FkReceiptID { get; set; }
        public decimal Amount { get; set; }
        public CashflowEntryType CashflowEntryType { get; set; }

        public CashFlowType Type { get; set; }

        private decimal mConversion_factor;
        /// <summary>
        /// Evaluated on every read from the current Type, so changing Type changes this too.
        /// </summary>
        public bool IsCash { get { return IDEAValidationHelper.IsCashPayment(Type); } }

        /// <summary>
        /// Umrechnungsfaktor, um Ausländische Zahlungsmittel in 
        /// die Systemwährung umzurechnen. Am 08.10.2014 wurde die Tabelle um diese Einträge ergänzt.
        ///
        /// Rechnung z.B.
        /// 28,41 /8,96851 = 3,169
        /// </summary>
        public decimal ConversionFactor
        {
            get
            {
                return mConversion_factor;
            }
            set
            {
                // Math.Round with two digits rounds midpoints to even: 8.96851 is stored as 8.97,
                // and 1.125 as 1.12.
                value = Math.Round(value, 2);
                mConversion_factor = value;
            }
        }

        public string IndividualName { get; set; }

        public override string ToString()
        {
            // After the key values the parts are joined without a separator, so PK 3 and FK 7
            // begin as PK:3FK:7, followed directly by the type name.
            return "PK:" + PkID.ToString() + "FK:" + FkReceiptID.ToString() + Type.ToString() + " " + Amount.ToString() + " " + CashflowEntryType.ToString();
        }

        /// <summary>
        /// Copies every payload field, FkReceiptID included. PkID is not set here and comes from
        /// whatever Add later assigns.
        /// </summary>
        public CashflowRow(CashflowRow pOther)
            : this(pOther.DateTime, pOther.DataOrigin, pOther.Clerk)
        {
            FkReceiptID = pOther.FkReceiptID;
            Amount = pOther.Amount;
            CashflowEntryType = pOther.CashflowEntryType;
            Type = pOther.Type;
            ConversionFactor = pOther.ConversionFactor;
            IndividualName = pOther.IndividualName;
        }

        public CashflowRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null)
        : base(pDateTime, pDataOrigin, pClerk)
        {
            ConversionFactor = 1;
        }

        /// <summary>
        /// Takes timestamp, origin and clerk from the arguments and only the payload from
        /// pCashflow. FkReceiptID is not copied. A null pCashflow leaves a row with factor 1.
        /// </summary>
        public CashflowRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk, CashflowRow pCashflow)
            : this(pDateTime, pDataOrigin, pClerk)
        {
            if (pCashflow == null)
                return;

            Type = pCashflow.Type;
            CashflowEntryType = pCashflow.CashflowEntryType;
            Amount = pCashflow.Amount;
            IndividualName = pCashflow.IndividualName;
            ConversionFactor = pCashflow.ConversionFactor;
        }

        /// <summary>
        /// Unlike the other constructors, this one leaves ConversionFactor at 0.
        /// </summary>
        public CashflowRow()
            : base(DateTime.MinValue, "", null)
        {
        }

        public void AddValue(decimal pAmount)
        {
            Amount += pAmount;
        }

        public void ReverseValues()
        {
            // Flips the sign: 12.50 becomes -12.50, and a second call restores it.
            Amount = Amount * -1;
        }

        /// <summary>
        /// Rows of this type cannot be filled from a CSV line, so this always throws.
        /// </summary>
        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotSupportedException();
        }
    }
}
