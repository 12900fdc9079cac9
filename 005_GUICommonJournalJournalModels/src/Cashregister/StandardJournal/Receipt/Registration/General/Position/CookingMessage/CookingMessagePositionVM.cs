/*
 * Holds a single cooking message record for display. SetValues stores the record and
 * ToDataTransferObject returns it unchanged, so the view model adds no fields of its own and
 * raises no change notifications.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Position.CookingMessage
{
    public class CookingMessagePositionVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage.CookingMessage>
    {
        #region IConvertableViewModel implementation
        /// <summary>
        /// 
        /// </summary>
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage.CookingMessage Model { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage.CookingMessage pModel)
        {
            // A plain assignment: no null check and no PropertyChanged event, so bound views are
            // not told of a new record.
            Model = pModel;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage.CookingMessage ToDataTransferObject()
        {
            // The same reference that SetValues stored comes back, so the view model neither
            // copies nor rebuilds the record.
            return Model;
        }
        #endregion
    }
}
