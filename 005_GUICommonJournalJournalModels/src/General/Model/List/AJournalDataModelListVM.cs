/*
 * Holds one journal view model per journal in an AJournalDataModelList, each built by
 * JournalVMFactory in list order. Journals for which the factory returns null are skipped, so the
 * list can be shorter than the model.
 */
using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Model.List
{
    /// <summary>
    /// The view models of a list of journal models, each built by JournalVMFactory in list order.
    /// </summary>
    public class AJournalDataModelListVM : ListVM<AJournalDataModelVM>, IConvertableViewModel<AJournalDataModelList>
    {
        public AJournalDataModelListVM()
        {
        }

        public AJournalDataModelListVM(AJournalDataModelList pModel) : this()
        {
            SetValues(pModel);
        }

        /// <summary>
        /// Hides the base Model and ToDataTransferObject with list-typed ones; ToDataTransferObject
        /// hands back this same model.
        /// </summary>
        public new AJournalDataModelList Model { get; set; }

        public void SetValues(AJournalDataModelList pModel)
        {
            Model = pModel;
            if (Model == null)
            {
                return;
            }
            // Items already present are not removed, so calling SetValues twice appends both
            // lists.
            foreach (var journal in Model)
            {
                var vm = JournalVMFactory.Build(journal);
                if (vm != null)
                {
                    Add(vm);
                }
            }
        }

        public new AJournalDataModelList ToDataTransferObject()
        {
            return Model;
        }
    }
}
