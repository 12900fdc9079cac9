/*
 * Wraps a CookingMessageList record for display as a list of cooking messages. It builds on the
 * generic ListVM and keeps the record in Model, which SetValues sets and ToDataTransferObject
 * returns.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.CookingMessage
{
    public class CookingMessagePositionListVM : ListVM<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage.CookingMessage>, IConvertableViewModel<CookingMessageList>
    {
        /// <summary>
        /// Exposes the base list's item check as a property so bindings can read it.
        /// </summary>
        public bool AnyItemsExist => AnyItemsExists();
        public CookingMessagePositionListVM()
        { }

        /// <summary>
        /// 
        /// </summary>
        public CookingMessageList Model { get; set; }

        /// <summary>
        /// Chains to the parameterless constructor first and then stores the record.
        /// </summary>
        public CookingMessagePositionListVM(CookingMessageList pModel) : this()
        {
            SetValues(pModel);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CookingMessageList pModel)
        {
            // Stores the reference only; nothing here copies the record's entries into the list
            // items.
            Model = pModel;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public CookingMessageList ToDataTransferObject()
        {
            // Returns the stored instance as is, null if none was given.
            return Model;
        }
    }
}
