/*
 * Wraps a RegistrationReceiptTaxRate and exposes its gross amount as a notifying property.
 * SetValues substitutes an empty model for null and copies GrossAmount from the model once. Later
 * edits to GrossAmount stay in the view model and are not written into Model. ToDataTransferObject
 * returns Model, creating an empty one if Model is null.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using System.Windows;
namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.Tax
{
    public class RegistrationReceiptTaxRateVM : ABaseVM, IConvertableViewModel<RegistrationReceiptTaxRate>
    {
        #region private
        private decimal mGrossAmount;
        #endregion

        public RegistrationReceiptTaxRateVM(RegistrationReceiptTaxRate pModel)
        {
            this.SetValues(pModel);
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

        #region IConvertableViewModel Members

        public RegistrationReceiptTaxRate Model { get; set; }
        public void SetValues(RegistrationReceiptTaxRate pModel)
        {
            if(pModel==null)
            {
                pModel = new RegistrationReceiptTaxRate();
            }
            this.Model= pModel;
            GrossAmount = pModel.GrossAmount;
        }

        public RegistrationReceiptTaxRate ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new RegistrationReceiptTaxRate();
            }
            return Model;
        }
        #endregion
    }
}
