/*
 * A bindable list holding one producer view model per entry of a DataProducerList, each built by
 * JournalProducerVMFactory. SetValues stores the list and then appends one item per entry. It does
 * not clear existing items, so calling it twice leaves both sets in the list. ToDataTransferObject
 * returns the stored model list, not the view model items.
 */
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer
{
    public class JournalProducerListVM : ListVM<AJournalProducerInfoVM>, IConvertableViewModel<DataProducerList>
    {
        #region constructor
        public JournalProducerListVM(DataProducerList pModel)
        {
            SetValues(pModel);
        }
        #endregion
        
        #region IModelHolder
        public Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.DataProducerList Model { get; set; }
        #endregion

        #region IConvertableViewModel
        public void SetValues(DataProducerList pModel)
        {
            this.Model = pModel;

            if (this.Model != null)
            {
                foreach (var dataProducerInfo in Model)
                {
                    // A null entry produces a null item. An entry that is neither RegisterInfo nor
                    // TSEInfo makes the factory throw, which stops the fill partway through.
                    AJournalProducerInfoVM lAJournalProducerInfoVM = JournalProducerVMFactory.Build(dataProducerInfo);
                    Add(lAJournalProducerInfoVM);
                }
            }
            
        }

        public DataProducerList ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
