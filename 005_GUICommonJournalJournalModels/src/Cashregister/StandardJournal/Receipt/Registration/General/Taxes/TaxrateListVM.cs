/*
 * Builds the tax-rate view models shown on a payable registration receipt and decides whether the
 * tax block and its take-out caption are visible. SetValues, run from the constructor, wraps every
 * rate of the DTO in a RegistrationReceiptTaxrateVM added to the inherited Items, then hides the
 * whole list when the DTO reports no values.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using JetBrains.Annotations;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Taxes
{
    public class TaxrateListVM : ListVM<RegistrationReceiptTaxrateVM>, IConvertableViewModel<TaxrateList>
    {
        private ObservableCollection<RegistrationReceiptTaxrateVM> mItems;

        public APayableRegistrationReceiptVM Owner { get; set; }

        private Visibility mTakeoutTaxCaption;

        public TaxrateListVM(TaxrateList pDto, APayableRegistrationReceiptVM pOwner)
        {
            Owner = pOwner;
            SetValues(pDto);
        }

        [UsedImplicitly]
        public Visibility TakeOutTextVisibility
        {
            get { return mTakeoutTaxCaption; }
            set
            {
                mTakeoutTaxCaption = value;
                ThrowPropertyChangedEvent(nameof(TakeOutTextVisibility));
            }
        }

        public TaxrateList ToDataTransferObject()
        {
            return Model;
        }

        public TaxrateList Model { get; set; }

        public void SetValues(TaxrateList pModel)
        {
            // A null DTO is replaced by an empty TaxrateList so the loop and the checks below have
            // a list to work on.
            Model = pModel ?? new TaxrateList();
            // Items is only appended to here; calling SetValues again would add the rates a second
            // time.
            foreach (var taxrate in Model)
            {
                Items.Add(new RegistrationReceiptTaxrateVM(taxrate));
            }
            if (!Model.AnyValuesSet())
            {
                // TakeOutTextVisibility stays at its default, Visibility.Visible, on this path.
                SetInvisible();
            }
            else
            {
                TakeOutTextVisibility = BoolToVisibility(Model.IsTakeOutReceipt);
            }
        }
    }
}
