/*
 * Presents a transaction's data block. It keeps the TransactionData model and, when SetValues
 * runs, derives the view's visibility and a formatted full amount from it. It builds view models
 * for the lines, payment types and per-VAT-ID amounts only when each property is first read. Owner
 * points back to the TransactionVM that created it, and the line list in turn gets this object as
 * its owner.
 */
namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data
{
    using System.Windows.Controls;
    using GUI_Common_Journal.Common;
    using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData;
    using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Transactions.Transaction.Data.Line;
    using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment.Types;
    using GUI_Common_Journal.JournalModels.Taxonomie.General;
    using GUI_Common_Journal.JournalModels.Taxonomie.General.AmountsPerVatID;

    public class TransactionDataVM : ABaseVM, IConvertableViewModel<TransactionData>
    {
        public TransactionVM Owner { get; set; }

        public TransactionDataVM(TransactionData pModel, TransactionVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pModel);
        }


        private TransactionLineListVM mLines;
        public TransactionLineListVM Lines
        {
            get
            {
                if (this.mLines == null)
                {
                    // Passes this object as owner so the line list can refer back to its data
                    // block; the cached list is not rebuilt if SetValues later swaps the model.
                    this.mLines = new TransactionLineListVM(this.Model.lines, this);
                }
                return this.mLines;
            }
            set
            {
                this.mLines = value;
                ThrowPropertyChangedEvent("Lines");
            }
        }



        private string mFullAmount;
        public string FullAmount
        {
            get { return this.mFullAmount; }
            set
            {
                this.mFullAmount = value;
                ThrowPropertyChangedEvent("FullAmount");
            }
        }


        private PaymentTypesVM mPaymentTypes;
        public PaymentTypesVM PaymentTypes
        {
            get
            {
                if (this.mPaymentTypes == null)
                {
                    // Built from the payment types of the model held at first read, like the other
                    // lazily created children, and kept until the setter replaces it.
                    this.mPaymentTypes = new PaymentTypesVM(this.Model.payment_types);
                }
                return this.mPaymentTypes;
            }
            set
            {
                this.mPaymentTypes = value;
                ThrowPropertyChangedEvent("PaymentTypes");
            }
        }


        private AmountsPerVatIDVM mAmountsPerVatId;
        public AmountsPerVatIDVM AmountsPerVatId
        {
            get
            {
                if (this.mAmountsPerVatId == null)
                {
                    this.mAmountsPerVatId = new AmountsPerVatIDVM(this.Model.amounts_per_vat_id);
                }
                return this.mAmountsPerVatId;
            }
            set
            {
                this.mAmountsPerVatId = value;
                ThrowPropertyChangedEvent("AmountsPerVatId");
            }
        }


        private string mAsString;
        public string AsString
        {
            get { return this.mAsString; }
            set
            {
                this.mAsString = value;
                ThrowPropertyChangedEvent("AsString");
            }
        }


        public TransactionData Model { get; set; }

        public void SetValues(TransactionData pModel)
        {
            // A null model is replaced by a new TransactionData so the visibility check and amount
            // formatting below have an object to read.
            if (pModel == null)
            {
                pModel = new TransactionData();
            }
            this.Model = pModel;
            this.SetVisibility();
            // Formats with the current culture's currency pattern; for example, 12.5 under en-US
            // gives "FullAmount: $12.50".
            this.FullAmount = "FullAmount: " + this.Model.full_amount_incl_vat.ToString("C");
        }

        private void SetVisibility()
        {
            // AnythingSet on the model decides whether the data block has any content, and the
            // result goes through the inherited BoolToVisibility into VMVisibility.
            bool isSet = Model.AnythingSet();
            this.VMVisibility = this.BoolToVisibility(isSet);
        }

        public TransactionData ToDataTransferObject()
        {
            return this.Model;
        }
    }
}
