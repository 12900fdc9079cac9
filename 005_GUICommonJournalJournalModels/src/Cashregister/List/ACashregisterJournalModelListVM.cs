/*
 * Wraps a cash register journal list and adds one view model per journal, as built by
 * JournalVMFactory. ToDataTransferObject hands back the stored list itself.
 */
using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.List
{
    /// <summary>
    /// The view models of the cash register journals extracted from one security data model.
    /// </summary>
    public class ACashregisterJournalModelListVM : ListVM<ACashregisterJournalModelVM>, IConvertableViewModel<CashregisterJournalList>
    {
        public ACashregisterJournalModelListVM(CashregisterJournalList pModel)
        {
            SetValues(pModel);
        }

        public new CashregisterJournalList Model { get; set; }

        public void SetValues(CashregisterJournalList pModel)
        {
            Model = pModel;
            // A null list leaves the collection empty while Model is null.
            if (Model == null)
            {
                return;
            }
            foreach (var journal in Model)
            {
                // Journals whose built view model is null or not an ACashregisterJournalModelVM
                // are skipped.
                if (JournalVMFactory.Build(journal) is ACashregisterJournalModelVM vm)
                {
                    Add(vm);
                }
            }
        }

        public new CashregisterJournalList ToDataTransferObject()
        {
            return Model;
        }
    }
}
