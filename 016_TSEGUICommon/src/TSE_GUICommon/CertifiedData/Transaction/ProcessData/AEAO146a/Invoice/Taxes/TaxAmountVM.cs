/*
 * Holds one tax line (rate, gross amount, classification and tax ID) as a bindable view model. It
 * is filled from a TaxAmount record and converted back by ToDataTransferObject; the tax list uses
 * AddValue to sum lines of equal rate and ReverseValues to build cancellations.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using TSE_GUICommon.General;

namespace TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Taxes {
    public class TaxAmountVM : ABaseVM, IConvertableViewModel<TaxAmount>{
        private decimal mRate;
        private decimal mAmount;
        private TaxClassification mClass;
        private int mTaxID;

        public TaxAmountVM(TaxAmount pModel) {
            SetValues(pModel);
        }

        /// <summary>
        /// Copies the four values but not Model; a null source leaves all of them at their
        /// defaults.
        /// </summary>
        public TaxAmountVM(TaxAmountVM pOther) {
            if (pOther == null) {
                return;
            }
            this.Rate = pOther.Rate;
            this.Amount = pOther.Amount;
            this.Class = pOther.Class;
            this.TaxID = pOther.TaxID;
        }

        public decimal Rate {
            get => mRate;
            set {
                mRate = value;
                ThrowPropertyChangedEvent(nameof(Rate));
            }
        }

        public decimal Amount {
            get => mAmount;
            set {
                mAmount = value;
                ThrowPropertyChangedEvent(nameof(Amount));
            }
        }

        public TaxClassification Class {
            get => mClass;
            set {
                mClass = value;
                ThrowPropertyChangedEvent(nameof(Class));
            }
        }

        public int TaxID {
            get => mTaxID;
            set {
                mTaxID = value;
                ThrowPropertyChangedEvent(nameof(TaxID));
            }
        }


        public TaxAmount Model  { get; set; }

        /// <summary>
        /// Model is not assigned here, so the record passed in is only read; ToDataTransferObject
        /// later creates a separate TaxAmount unless Model was set from outside.
        /// </summary>
        public void SetValues(TaxAmount pModel) {
            if (pModel == null) {
                pModel = new TaxAmount();
            }
            this.Class = TaxClassification.Taxfree;
            // The view model's Amount is the record's gross amount.
            this.Amount = pModel.GrossAmount;
            this.Rate = pModel.Rate;
            this.Class = pModel.TaxClassification;
            this.TaxID = pModel.TaxID;
        }

        public TaxAmount ToDataTransferObject() {
            if (Model == null) {
                Model = new TaxAmount();
            }
            Model.GrossAmount = Amount;
            Model.Rate = Rate;
            Model.TaxClassification = Class;
            Model.TaxID = TaxID;
            return Model;
        }

        public void AddValue(decimal grossAmount) {
            Amount += grossAmount;
        }

        /// <summary>
        /// Negates only the gross amount; rate, class and ID stay, e.g. rate 19 with 7.50 becomes
        /// rate 19 with -7.50.
        /// </summary>
        public void ReverseValues() {
            Amount *= -1;
        }
    }
}
