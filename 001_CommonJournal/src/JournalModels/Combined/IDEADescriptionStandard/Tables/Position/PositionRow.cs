/*
 * Represents one line of a receipt: its text, unit price, quantity multiplier, computed value,
 * status flags and a TaxRow built from the value. SetValue_PriceMultiplier keeps Value and TaxRow
 * in step, and both the other value setter and ReverseValues route through it. SetAttributes can
 * later zero both for offers and cancellations. The tax table reference is either set explicitly
 * or falls back to the key of the linked TaxRow. Copies are made field by field, each with a fresh
 * TaxRow.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position
{
    public class PositionRow : AMDIdeaBaseRow
    {
        private long mFk_taxes_table; //taxes

        public PositionRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null, PositionType pType = PositionType.Item)
            : base(pDateTime, pDataOrigin, pClerk)
        {
            PositionType = pType;
        }

        /// <summary>
        /// Copies the payload, the flags and a new TaxRow built from the source's, but neither PkID
        /// nor FkReceiptID. FKTaxesTable is read through its getter: a source that only had a
        /// TaxRow with key 5 yields a clone that stores 5 explicitly.
        /// </summary>
        public PositionRow(PositionRow pPositionRow)
            : this(pPositionRow.DateTime, pPositionRow.DataOrigin, pPositionRow.Clerk, pPositionRow.PositionType)
        {
            FKTaxesTable = pPositionRow.FKTaxesTable;
            PositionText = pPositionRow.PositionText;
            Value = pPositionRow.Value;
            IsCanceled = pPositionRow.IsCanceled;
            IsSalesNeutral = pPositionRow.IsSalesNeutral;
            IsCondiment = pPositionRow.IsCondiment;
            IsNegative = pPositionRow.IsNegative;
            IsOffert = pPositionRow.IsOffert;
            IsReturn = pPositionRow.IsReturn;
            IsTakeout = pPositionRow.IsTakeout;
            IsVoidModeActive = pPositionRow.IsVoidModeActive;
            ItemID = pPositionRow.ItemID;
            SingleItemPrice = pPositionRow.SingleItemPrice;
            Multiplier = pPositionRow.Multiplier;
            TaxRow = new TaxRow(pPositionRow.TaxRow);
        }

        public PositionRow()
            : base(DateTime.MinValue, "", null)
        {
        }

        //real primary key of the receipt row
        public long FkReceiptID { get; set; }

        public PositionType PositionType { get; set; }
        private string mPosition_text; //tpos_schriftlich
        public string PositionText
        {
            get { return mPosition_text; }
            set { mPosition_text = StringNormalization.Normalize(value, 255, true); }
        }
        /// <summary>
        /// These three have private setters. SingleItemPrice and Multiplier change only in
        /// SetValue_PriceMultiplier; Value also changes in SetAttributes and ReverseValues.
        /// </summary>
        public decimal SingleItemPrice { get; private set; } //decimal Nn.nn
        public decimal Multiplier { get; private set; } //decimal in quantity hundredpart
        public decimal Value { get; private set; } //decimal Nn.nn

        [IgnoreDataMember]
        public TaxRow TaxRow { get; private set; } //link to tax

        public long ItemID { get; set; } //id in infopool

        public bool IsSalesNeutral { get; set; }

        [IgnoreDataMember]
        public bool IsOffert { get; private set; }
        [IgnoreDataMember]
        public bool IsReturn { get; private set; }
        [IgnoreDataMember]
        public bool IsNegative { get; private set; }
        public bool IsVoidModeActive { get; private set; }
        [IgnoreDataMember]
        public bool IsCondiment { get; private set; } //Zutat  
        [IgnoreDataMember]
        public bool IsCanceled { get; private set; }
        [IgnoreDataMember]
        public bool IsTakeout { get; private set; }

        /// <summary>
        /// A stored non-zero key wins; otherwise the linked TaxRow's PkID, else 0. Storing 0
        /// therefore brings back the fallback.
        /// </summary>
        public long FKTaxesTable
        {
            get
            {
                if (mFk_taxes_table != 0)
                    return mFk_taxes_table;
                else if (TaxRow != null)
                    return TaxRow.PkID;
                else
                    return 0;
            }
            private set { mFk_taxes_table = value; }
        }

        public override string ToString()
        {
            return PositionText + " Value: " + Value.ToString();
        }

        /// <summary>
        /// The price is rounded before it is stored, but Value multiplies the unrounded price. For
        /// 1.005 times 3 the stored price is 1.01, and Value is 3.015 rounded away from zero to
        /// 3.02, not 3.03. Any existing TaxRow is replaced by a new one whose GrossAmount equals
        /// Value.
        /// </summary>
        public void SetValue_PriceMultiplier(decimal pSingleItemPrice, decimal pMultiplier, decimal pTaxrate, int pTaxID)
        {
            SingleItemPrice = Math.Round(pSingleItemPrice, 2, MidpointRounding.AwayFromZero);
            Multiplier = pMultiplier;
            Value = Math.Round(pSingleItemPrice * pMultiplier, 2, MidpointRounding.AwayFromZero);
            SetTaxRow(pTaxrate, pTaxID);
        }

        /// <summary>
        /// Every flag is overwritten, so each Set... helper below clears all other flags. Offer and
        /// cancelled rows get Value 0 and a linked TaxRow gets GrossAmount 0, while SingleItemPrice
        /// and Multiplier keep their old values.
        /// </summary>
        public void SetAttributes(bool pIsOffert, bool pIsCanceled, bool pIsCondiment, bool pVoidModeActive, bool pIsTakeOut,
            bool pIsReturn, bool pIsNegative)
        {
            IsOffert = pIsOffert;
            IsCanceled = pIsCanceled;
            IsCondiment = pIsCondiment;
            IsVoidModeActive = pVoidModeActive;
            IsTakeout = pIsTakeOut;
            IsReturn = pIsReturn;
            IsNegative = pIsNegative;

            // The zeroing is one-way: a later call with both flags false restores neither Value
            // nor GrossAmount.
            if (IsOffert || pIsCanceled)
            {
                Value = 0;
                if (TaxRow != null)
                    TaxRow.GrossAmount = 0;
            }
        }

        /// <summary>
        /// Derives the unit price from the total. For 10.00 over 3 the price 3.3333 is stored as
        /// 3.33, while Value comes back as 10.00. A zero multiplier changes nothing, TaxRow
        /// included.
        /// </summary>
        public void SetValue_ValueMultiplier(decimal pValue, decimal pMultiplier, decimal pTaxrate, int pTaxID)
        {
            if (pMultiplier != 0)
            {
                decimal singlePrice = pValue / pMultiplier;
                SetValue_PriceMultiplier(singlePrice, pMultiplier, pTaxrate, pTaxID);
            }
        }

        /// <summary>
        /// Only rows that the validation helper accepts as taxable take the reference; all others
        /// keep their current one.
        /// </summary>
        public void SetTaxtableReferenceManually(long pPkID)
        {
            if (IDEAValidationHelper.PositionRowIsTaxable(this))
                FKTaxesTable = pPkID;
        }

        public void SetPositionCanceled()
        {
            SetAttributes(false, true, false, false, false, false, false);
        }
        public void SetTakeout()
        {
            SetAttributes(false, false, false, false, true, false, false);
        }
        public void SetReturnedPosition()
        {
            SetAttributes(false, false, false, false, false, true, false);
        }
        public void SetAsCondiment()
        {
            SetAttributes(false, false, true, false, false, false, false);
        }
        public void SetAsOffertPosition()
        {
            SetAttributes(true, false, false, false, false, false, false);
        }

        /// <summary>
        /// Takes timestamp, origin and clerk from this row and marks the tax as position tax, so a
        /// Type changed elsewhere is reset on the next value change.
        /// </summary>
        private void SetTaxRow(decimal pTaxrate, int pTaxID)
        {
            TaxRow tr = new TaxRow(DateTime, DataOrigin, Clerk)
            {
                GrossAmount = Value,
                Rate = pTaxrate,
                Type = TaxRowOriginType.PositionTax,
                TaxID = pTaxID
            };
            TaxRow = tr;
        }

        /// <summary>
        /// Unlike SetTaxRow, this leaves TaxRow's Type and TaxID at their defaults and takes
        /// GrossAmount as given, independent of Value.
        /// </summary>
        public void AddTaxRate(decimal pRate, decimal pGrossAmount, DateTime pDateTime, Clerk pClerk, string pDataOrigin)
        {
            TaxRow = new TaxRow(pDateTime, pDataOrigin, pClerk)
            {
                Rate = pRate,
                GrossAmount = pGrossAmount
            };
        }

        /// <summary>
        /// Negates the quantity and builds a new TaxRow. TaxRow must not be null. Value and the new
        /// TaxRow's GrossAmount are the existing Value negated as is, not recomputed from the
        /// rounded price, so a zero Value of an offer or cancelled row stays zero.
        /// </summary>
        public void ReverseValues()
        {
            // Example: price 2.00, multiplier 3 and Value 6.00 become multiplier -3 and Value
            // -6.00. The captured value is written back because SetValue_PriceMultiplier
            // recomputes it from the price. A caller holding the old TaxRow keeps the old,
            // unreversed object.
            decimal reversedValue = Value * -1;
            SetValue_PriceMultiplier(SingleItemPrice, Multiplier * -1, TaxRow.Rate, TaxRow.TaxID);
            Value = reversedValue;
            TaxRow.GrossAmount = reversedValue;
        }

        /// <summary>
        /// Notes is created on first use, so callers need not prepare it.
        /// </summary>
        public void AddNote(NoteSender pSender, string pNote)
        {
            if(Notes == null)
            {
                Notes = new NoteList();
            }

            Notes.AddNote(pSender, pNote);
        }

        /// <summary>
        /// Always throws, because position rows cannot be filled from a CSV line.
        /// </summary>
        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotSupportedException();
        }
    }
}
