using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.MD_IDEA.Helper;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Validation.Helper;
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Tables.Position
{
    public class PositionRow : AMDIdeaBaseRow
    {
        public PositionRow(DateTime pDateTime, string pDataOrigin, Clerk pClerk = null, PositionType pType = PositionType.Item)
            : base(pDateTime, pDataOrigin, pClerk)
        {
            this.PositionType = pType;
        }

        /// <summary>
        /// Copy constructor. TaxRow is cloned, so the copy can change its tax without touching the
        /// source; a null TaxRow in the source is passed on to the TaxRow constructor as is.
        /// </summary>
        public PositionRow(PositionRow pPositionRow)
            : this(pPositionRow.DateTime, pPositionRow.DataOrigin, pPositionRow.Clerk, pPositionRow.PositionType)
        {
            this.FKTaxesTable = pPositionRow.FKTaxesTable;
            this.PositionText = pPositionRow.PositionText;
            this.Value = pPositionRow.Value;
            this.IsCanceled = pPositionRow.IsCanceled;
            this.IsSalesNeutral = pPositionRow.IsSalesNeutral;
            this.IsCondiment = pPositionRow.IsCondiment;
            this.IsNegative = pPositionRow.IsNegative;
            this.IsOffert = pPositionRow.IsOffert;
            this.IsReturn = pPositionRow.IsReturn;
            this.IsTakeout = pPositionRow.IsTakeout;
            this.IsVoidModeActive = pPositionRow.IsVoidModeActive;
            this.ItemID = pPositionRow.ItemID;
            this.SingleItemPrice = pPositionRow.SingleItemPrice;
            this.Multiplier = pPositionRow.Multiplier;
            this.TaxRow = new TaxRow(pPositionRow.TaxRow);
        }


        public PositionRow()
            : base(DateTime.MinValue, "",null)
        {

        }


        public long FkReceiptID { get; set; }

        /// <summary>
        /// positions attribuet
        /// </summary>
        public PositionType PositionType { get; set; }

        private string mPosition_text;

        public string PositionText
        {
            get { return mPosition_text; }
            set
            {
                // Text is normalized and limited to 255 characters on every set, so read-back
                // values may differ from what was assigned.
                mPosition_text = StringNormalization.Normalize(value, 255, true);
            }
        }

        /// <summary>
        /// Einzelproduktpreis
        /// </summary>
        public decimal SingleItemPrice { get; private set; }

        /// <summary>
        /// Multiplikator des Preises (z.b 5 Einzelproduktpreise)
        /// </summary>
        public decimal  Multiplier { get; private set; }

        /// <summary>
        /// Positionswert
        /// </summary>
        public decimal Value { get; private set; }

        [IgnoreDataMember]
        public TaxRow TaxRow { get; private set; }

        private long mFk_taxes_table;

        public long ItemID { get; set; }

        /// <summary>
        /// Gibt an, ob es sich bei der Position um eine Umsatzneutrale Buchung handelt.
        /// </summary>
        public bool IsSalesNeutral { get; set; }

        [IgnoreDataMember]
        /// <summary>
        /// gibt an, ob Position eine Freipositionsmarkierung hat
        /// </summary>
        public bool IsOffert { get; private set; }

        [IgnoreDataMember]
        public bool IsReturn { get; private set; }

        [IgnoreDataMember]
        /// <summary>
        /// gibt an, ob die Position negativ gebucht wurde
        /// </summary>
        public bool IsNegative { get; private set; }

        public bool IsVoidModeActive { get; private set; }

        [IgnoreDataMember]
        public bool IsCondiment { get; private set; }

        [IgnoreDataMember]
        public bool IsCanceled { get; private set; }

        [IgnoreDataMember]
        public bool IsTakeout { get; private set; }

        /// <summary>
        /// Pk des Steuersatzes, in dem der Steuersatz dieser Position gespeichert ist, sollte für eine valide Positiopn angegeben sein
        /// </summary>
        public long FKTaxesTable
        {
            get
            {
                // A key set explicitly wins; otherwise the key of the attached TaxRow is used, and
                // 0 means no tax reference.
                if (this.mFk_taxes_table != 0)
                {
                    return this.mFk_taxes_table;
                }
                else
                {
                    if (this.TaxRow != null)
                    {
                        return this.TaxRow.PkID;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            private set
            {
                mFk_taxes_table = value;
            }
        }

        public override string ToString()
        {
            return PositionText + " Value: " + Value;
        }

        public void SetValue_PriceMultiplier(decimal pSingleItemPrice, decimal pMultiplier, decimal pTaxrate, int pTaxID)
        {

            // Value is computed from the unrounded price, so it can differ from SingleItemPrice
            // times Multiplier: 0.333 times 3 gives Value 1.00 while SingleItemPrice is 0.33.
            this.SingleItemPrice = Math.Round(pSingleItemPrice, 2, MidpointRounding.AwayFromZero);
            this.Multiplier = pMultiplier;
            this.Value = Math.Round(pSingleItemPrice * pMultiplier, 2, MidpointRounding.AwayFromZero);
            // The tax row is rebuilt after Value is set so its gross amount matches the new value;
            // any earlier TaxRow and its PkID are replaced.
            SetTaxRow(pTaxrate, pTaxID);
        }
        /// <summary>
        /// setzt die Positions attribute
        /// </summary>
        /// <param name="pIsOffert"></param>
        /// <param name="pIsCanceled"></param>
        /// <param name="pIsCondiment"></param>
        /// <param name="pVoidModeActive"></param>
        /// <param name="pIsTakeOut"></param>
        /// <param name="pIsReturn"></param>
        /// <param name="pIsNegative"></param>
        public void SetAttributes(bool pIsOffert, bool pIsCanceled, bool pIsCondiment, bool pVoidModeActive, bool pIsTakeOut, bool pIsReturn, bool pIsNegative)
        {
            this.IsOffert = pIsOffert;
            this.IsCanceled = pIsCanceled;
            this.IsCondiment = pIsCondiment;
            this.IsVoidModeActive = pVoidModeActive;
            this.IsTakeout = pIsTakeOut;
            this.IsReturn = pIsReturn;
            this.IsNegative = pIsNegative;

            // Free and cancelled positions always carry a value of 0, and so does a linked
            // TaxRow's GrossAmount. Setting a price afterwards restores a nonzero value while the
            // flag stays set, so call the value setters before this.
            if (this.IsOffert || pIsCanceled)
            {
                this.Value = 0.0M;
                if (this.TaxRow != null)
                    this.TaxRow.GrossAmount = 0.0M;
            }
        }

        /// <summary>
        /// A multiplier of 0 leaves the row unchanged. Example: value 10 with multiplier 3 gives a
        /// single price of 3.333… and a Value of 10.00.
        /// </summary>
        public void SetValue_ValueMultiplier(decimal pValue, decimal pMultiplier, decimal pTaxrate, int pTaxID)
        {
            if (pMultiplier != 0)
            {
                decimal SinglePrice = pValue / pMultiplier;
                this.SetValue_PriceMultiplier(SinglePrice, pMultiplier, pTaxrate, pTaxID);
            }
        }

        /// <summary>
        /// Setzt den Referenzsatz auf den <see cref="TaxRow"/>, wenn die Art der Position ein positionswirksamer Steuersatz ist
        /// </summary>
        /// <param name="pPkID"></param>
        public void SetTaxtableReferenceManually(long pPkID)
        {
            // The reference is only set when the validation helper accepts the position as
            // taxable; otherwise the call does nothing.
            if (IDEAValidationHelper.PositionRowIsTaxable(this))
            {
                this.FKTaxesTable = pPkID;
            }
        }

        /// <summary>
        /// Markiert die Position als abbruchposition anhand von Artikelnummern
        /// </summary>
        public void SetPositionCanceled()
        {
            // All attribute setters go through SetAttributes, so each one clears every other flag;
            // marking a row canceled also removes a return or takeout mark.
            SetAttributes(false, true, false, false, false, false, false);
        }

        /// <summary>
        /// Markiert die Position als Takeout Position anhand von Artikelnummern
        /// </summary>
        public void SetTakeout()
        {
            SetAttributes(false, false, false, false, true, false, false);
        }

        public void SetReturnedPosition()
        {
            SetAttributes(false, false, false, false, false, true, false);
        }


        /// <summary>
        /// Setzt markierung der Position abhängig von der Taste für "Variable, Condiment, etc"
        /// </summary>
        public void SetAsCondiment()
        {
            SetAttributes(false, false, true, false, false, false, false);
        }

        /// <summary>
        /// Markiert die Position als eine Freipositition an Artikelnummern
        /// </summary>
        public void SetAsOffertPosition()
        {
            SetAttributes(true, false, false, false, false, false, false);
        }

 
        private void SetTaxRow(decimal pTaxrate, int pTaxID)
        {
            TaxRow tax = new TaxRow(this.DateTime, this.DataOrigin, this.Clerk);

            // Rate and gross amount come straight from the position; no net or tax amount is
            // computed here.
            tax.GrossAmount = this.Value;
            tax.Rate = pTaxrate;
            tax.Type = TaxRowOriginType.PositionTax;
            tax.TaxID = pTaxID;
            this.TaxRow = tax;
        }

        public void AddTaxRate(decimal pRate,decimal pGrossAmount, DateTime pDateTime, Clerk pClerk, string pDataOrigin)
        {
            // Unlike SetTaxRow, this sets neither the tax type nor the TaxID, and the gross amount
            // may differ from Value.
            this.TaxRow = new TaxRow(pDateTime, pDataOrigin, pClerk);
            this.TaxRow.Rate = pRate;
            this.TaxRow.GrossAmount = pGrossAmount;
        }

        /// <summary>
        /// Multiplyiert alle Zahlungswerte mit -1, durch Multiplikation von -1 mit Multiplikator.
        /// </summary>
        public void ReverseValues()
        {
            // Negates through the multiplier, so a price of 2.50 times 4 becomes times -4 and
            // Value -10.00. The tax row is rebuilt from the new value. Throws when TaxRow is null.
            // The existing value is negated as is and is not recomputed from the rounded price.
            decimal reversedValue = this.Value * -1;
            this.SetValue_PriceMultiplier(SingleItemPrice, this.Multiplier * -1, this.TaxRow.Rate, this.TaxRow.TaxID);
            this.Value = reversedValue;
            this.TaxRow.GrossAmount = reversedValue;
        }

        /// <summary>
        /// Fügt der Position eine Notiz an.
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pNote"></param>
        public void AddNote(NoteSender pSender, string pNote)
        {
            if (this.Notes == null)
            {
                this.Notes = new NoteList();
            }

            this.Notes.AddNote(pSender, pNote);

        }
    }
}
