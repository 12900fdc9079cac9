/*
 * Builds the list of tax-rate view models for a payable receipt. Owner is set first, then
 * SetValues wraps each rate of the TaxrateList in a RegistrationReceiptTaxrateVM added to the base
 * Items. Finally it either hides the whole list when the model has no values, or sets the take-out
 * text visibility from the model.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using System.Collections.ObjectModel;
using System.Windows;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Taxes
{
    public class TaxrateListVM : ListVM<RegistrationReceiptTaxrateVM>, IConvertableViewModel<TaxrateList>
    {
        #region private
        private ObservableCollection<RegistrationReceiptTaxrateVM> mItems;
        private Visibility mTakeoutTaxCaption;
        #endregion

        public APayableRegistrationReceiptVM Owner { get; set; }

        public TaxrateListVM(TaxrateList pDto, APayableRegistrationReceiptVM pOwner)
        {
            this.Owner = pOwner;
            this.SetValues(pDto);
        }


        public Visibility TakeOutTextVisibility
        {
            get { return mTakeoutTaxCaption; }
            set
            {
                mTakeoutTaxCaption = value;
                ThrowPropertyChangedEvent("TakeOutTextVisibility");
            }
        }

        public TaxrateList ToDataTransferObject()
        {
            return Model;
        }

        public TaxrateList Model { get; set; }

        #region IConvertableViewModel Members


        public void SetValues(TaxrateList pModel)
        {
            // A null DTO becomes an empty TaxrateList, so neither the loop nor the AnyValuesSet
            // check sees null.
            this.Model = pModel == null ? new TaxrateList() : pModel;
            foreach (var tax in Model)
            {
                // Items is not cleared first, so calling SetValues again appends another set of
                // rate view models.
                this.Items.Add(new RegistrationReceiptTaxrateVM(tax));
            }

            if (!Model.AnyValuesSet())
            {
                // Returns early, so TakeOutTextVisibility keeps its default when the model has no
                // values set.
                SetInvisible();
                return;
            }

            TakeOutTextVisibility = this.BoolToVisibility(Model.IsTakeOutReceipt);
        }
        #endregion
    }
}
