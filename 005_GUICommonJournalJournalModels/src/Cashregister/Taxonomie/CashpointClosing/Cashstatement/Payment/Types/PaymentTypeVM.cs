/*
 * Thin wrapper around one payment type model; SetValues only stores it and ToDataTransferObject
 * returns it unchanged.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    public class PaymentTypeVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType>
    {
        #region Constructors

        public PaymentTypeVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType Model { get; set; }

        /// <summary>
        /// A null model is accepted and stored as is, unlike in the list view model, which creates
        /// an empty collection.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType pModel)
        {
            Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
