/*
 * Wraps a TableChangeReceipt for display in the standard journal. The base class is built from the
 * receipt and the owning journal first. Then the receipt is kept in Model and a fixed caption is
 * set. ToDataTransferObject hands back that same stored instance, so the view model and its data
 * object share one object.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Documents;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.SpecialReceipts.EntryReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Change;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Change
{
    /// <summary>
    /// GUI model for TableChangeReceiptVM
    /// </summary>
    public class TableChangeReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableChangeReceipt>
    {
        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public TableChangeReceiptVM(TableChangeReceipt pModel, StandardJournalVM pBelongsToJournal)
            : base(pModel, pBelongsToJournal)
        {
            // This runs after the base constructor has finished with pModel, so Model is assigned
            // only once the base part is already built.
            SetValues(pModel);
            SetReceiptCaption("Tischwechsel");

        }

        #endregion

        #region properties

        public TableChangeReceipt Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(TableChangeReceipt pModel)
        {
            // Stores pModel as given. A null argument leaves Model null, and ToDataTransferObject
            // then returns null.
            Model = pModel;
         
        }

        public TableChangeReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion



    }
}
