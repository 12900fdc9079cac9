/*
 * Wraps a payment-type collection as a list of PaymentTypeVM items, one per model entry, and
 * returns that same collection from ToDataTransferObject.
 */
using System.Windows.Controls;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment.Types
{
    public class PaymentTypesVM : ListVM<PaymentTypeVM>, IConvertableViewModel<PaymentTypes>
    {
        #region Constructors

        public PaymentTypesVM(PaymentTypes pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Public properties

        public PaymentTypes Model { get; set; }

        #endregion

        #region Public methods

        public void SetValues(PaymentTypes pModel)
        {
            // Null becomes an empty collection, which keeps Model non-null so
            // PaymentVM.AnythingSet can read its Count.
            if (pModel == null)
                pModel = new PaymentTypes();

            Model = pModel;

            // Entries are appended in enumeration order without clearing the list first.
            foreach (PaymentType lPaymentType in Model)
            {
                PaymentTypeVM lPaymentTypeVm = new PaymentTypeVM(lPaymentType);
                Add(lPaymentTypeVm);
            }
        }

        public PaymentTypes ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
