/*
 * Presents a direct-accounting registration receipt in the journal view. The constructor passes
 * the model to the taxable-receipt base and stores it as Model, using a new empty receipt when the
 * argument is null. It then replaces the caption and appends the cancellation suffix when
 * Model.Canceled is set. ToDataTransferObject hands back that same stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.Log4Net;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting
{
    public class DirectRegistrationReceiptVM : ATaxableReceiptVM, IConvertableViewModel<DirectRegistrationReceipt>
    {
        public DirectRegistrationReceiptVM(DirectRegistrationReceipt pDTO, StandardJournalVM pOwner) : base(pDTO, pOwner)
        {
            SetValues(pDTO);

            SetReceiptCaption("Registrierbon", false);
            // The new caption replaced the one the base added the cancelled suffix to.
            if (Model.Canceled)
                AddToReceiptCaption(" storniert");
        }

        #region Model Part

        public DirectRegistrationReceipt Model { get; set; }

        /// <summary>
        /// A null argument is replaced by a newly constructed receipt, so Model is not null
        /// afterwards and the constructor can read Model.Canceled even when no receipt was passed.
        /// </summary>
        public void SetValues(DirectRegistrationReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new DirectRegistrationReceipt();
            }

            Model = pModel;
        }

        public DirectRegistrationReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new DirectRegistrationReceipt();
            }
            return Model;
        }

        #endregion Model Part
    }
}
