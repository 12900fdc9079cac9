/*
 * Presents a transaction's data part: its lines, payment types and per-VAT amounts as lazily built
 * child view models, plus a formatted total and a visibility flag. TransactionVM creates it with
 * itself as Owner, and this class passes itself on as owner of the line list. SetValues fills
 * Model, replacing null with an empty data object, then derives VMVisibility and FullAmount from
 * it. The child view models are built only when their properties are first read, and are cached
 * afterwards.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.Types;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.General.AmountsPerVatID;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Transactions.Transaction.Data
{
    public class TransactionDataVM : ABaseVM,
        IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData>
    {
        public TransactionVM Owner { get; set; }

        public TransactionDataVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData pModel, TransactionVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pModel);
        }

        private TransactionLineListVM mLines;
        public TransactionLineListVM Lines
        {
            set
            {
                this.mLines = value;
                this.ThrowPropertyChangedEvent("Lines");
            }
            get
            {
                // The line list receives this instance as its owner, which links the lines back up
                // to this data view model.
                if (this.mLines == null)
                {
                    this.mLines = new TransactionLineListVM(this.Model.lines, this);
                }
                return this.mLines;
            }
        }

        private PaymentTypesVM mPaymentTypes;
        public PaymentTypesVM PaymentTypes
        {
            set
            {
                this.mPaymentTypes = value;
                this.ThrowPropertyChangedEvent("PaymentTypes");
            }
            get
            {
                if (this.mPaymentTypes == null)
                {
                    this.mPaymentTypes = new PaymentTypesVM(this.Model.payment_types);
                }
                return this.mPaymentTypes;
            }
        }

        private  AmountsPerVatIDVM mAmountsPerVatId;
        public AmountsPerVatIDVM AmountsPerVatId
        {
            set
            {
                this.mAmountsPerVatId = value;
                this.ThrowPropertyChangedEvent("AmountsPerVatId");
            }
            get
            {
                if (this.mAmountsPerVatId == null)
                {
                    this.mAmountsPerVatId = new AmountsPerVatIDVM(this.Model.amounts_per_vat_id);
                }
                return this.mAmountsPerVatId;
            }
        }

        /// <summary>
        /// Set only by SetValues, so it reflects the model as it was at that call, not later
        /// changes to Model.
        /// </summary>
        private string mFullAmount;
        public string FullAmount
        {
            set
            {
                this.mFullAmount = value;
                this.ThrowPropertyChangedEvent("FullAmount");
            }
            get { return this.mFullAmount; }
        }

        private string mAsString;
        public string AsString
        {
            set
            {
                this.mAsString = value;
                this.ThrowPropertyChangedEvent("AsString");
            }
            get { return this.mAsString; }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData pModel)
        {
            // Replacing null keeps the lazy getters and the amount formatting below from reading a
            // null model.
            if (pModel == null) { pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData(); }
            this.Model = pModel;

            this.SetVisibility();

            // Formats with the C currency specifier of the current culture. For example, 12.5
            // under an en-US culture gives FullAmount: $12.50.
            this.FullAmount = "FullAmount: " + this.Model.full_amount_incl_vat.ToString("C");
        }

        private void SetVisibility()
        {
            // The view model is shown only when the model reports that some value is set.
            // BoolToVisibility maps that flag to the visibility value.
            var visib = this.Model.AnythingSet();
            this.VMVisibility = this.BoolToVisibility(visib);
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
