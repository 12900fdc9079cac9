/*
 * Wraps a ClerkTableTransferReceipt for the journal view, storing it in Model and giving the
 * receipt a fixed caption. SetValues and ToDataTransferObject both replace a null receipt with a
 * fresh empty ClerkTableTransferReceipt. As a result, Model is non-null after construction and the
 * export never returns null.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.Common.DataStorages;

using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.JournalModels.StandardJournal;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Abstract;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.ClerkTransfer
{
    /// <summary>
    /// GUI model for ClerkTableTransferReceiptVM
    /// </summary>
    public class ClerkTableTransferReceiptVM : ATableReceiptVM, IConvertableViewModel<ClerkTableTransferReceipt>
    {
        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public ClerkTableTransferReceiptVM(ClerkTableTransferReceipt pModel, StandardJournalVM pBelongsToJournal)
            : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Bediener-Tischübergabe");

        }

        #endregion

        #region properties

        public ClerkTableTransferReceipt Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(ClerkTableTransferReceipt pModel)
        {
            // A null argument is replaced by an empty receipt, so later reads of Model need no
            // null check.
            if (pModel == null)
            {
                pModel = new ClerkTableTransferReceipt();
            }
            Model = pModel;
        }

        public ClerkTableTransferReceipt ToDataTransferObject()
        {
            // Model has a public setter and may have been set to null since construction. In that
            // case a new empty receipt is created and kept, so repeated calls return the same
            // object.
            if (Model == null)
            {
                Model = new ClerkTableTransferReceipt();
            }
            return Model;
        }

        #endregion
    }
}
