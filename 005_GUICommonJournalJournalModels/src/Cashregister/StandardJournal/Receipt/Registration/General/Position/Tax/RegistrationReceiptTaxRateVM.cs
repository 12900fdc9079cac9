/*
 * Wraps one receipt tax-rate entry and exposes its gross amount as a bindable property.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.Tax
{
    public class RegistrationReceiptTaxRateVM : ABaseVM, IConvertableViewModel<RegistrationReceiptTaxRate>
    {
        private decimal mGrossAmount;
        public RegistrationReceiptTaxRateVM(RegistrationReceiptTaxRate pModel)
        {
            SetValues(pModel);
        }
        public decimal GrossAmount
        {
            get { return mGrossAmount; }
            set
            {
                mGrossAmount = value;
                ThrowPropertyChangedEvent("GrossAmount");
            }
        }
        public RegistrationReceiptTaxRate Model { get; set; }
        /// <summary>
        /// A null model is replaced by an empty one. GrossAmount is copied from the model only
        /// here.
        /// </summary>
        public void SetValues(RegistrationReceiptTaxRate pModel)
        {
            if (pModel == null)
            {
                pModel = new RegistrationReceiptTaxRate();
            }
            this.Model = pModel;
            this.GrossAmount = pModel.GrossAmount;
        }

        /// <summary>
        /// Returns the stored model without writing GrossAmount back. Later changes to the
        /// GrossAmount property are therefore not part of the returned object.
        /// </summary>
        public RegistrationReceiptTaxRate ToDataTransferObject()
        {
            if (this.Model == null) {
                Model = new RegistrationReceiptTaxRate();
            }
            return Model;
        }
    }
}
