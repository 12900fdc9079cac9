/*
 * Wraps a cash statement model and exposes its payment and business cases as lazily built child
 * view models. It also keeps a one-line text summary of their sums. SetValues stores the model,
 * reads both children, which creates them from the model, and builds ShortDescription from their
 * GetFullAmount results formatted as currency. It then hides this view model through SetInvisible
 * when neither child reports any entries. Replacing a child through its setter later recomputes
 * neither the summary nor the visibility.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.BusinessCases;
using GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement.Payment;

namespace GUI_Common_Journal.JournalModels.Taxonomie.CashpointClosing.Cashstatement
{
    public class CashstatementVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement>
    {
        #region Constructor
        public CashstatementVM(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement pModel)
        {
            SetValues(pModel);
        }
        #endregion
        #region Members
        private PaymentVM mPayment;
        private BusinessCasesVM mBusinessCases;
        /// <summary>
        /// Holds the summary text; it is assigned twice during SetValues, and each assignment
        /// raises a change notification.
        /// </summary>
        private string mShortDescription;
        #endregion
        #region Property

        public string ShortDescription
        {
            get
            {
                return mShortDescription;
            }
            set { mShortDescription = value;
                ThrowPropertyChangedEvent("ShortDescription");

            }
        }

        public PaymentVM Payment
        {
            get
            {
                if (mPayment == null)
                {
                    mPayment = new PaymentVM(Model.payment);
                }
                return mPayment;
            }
            set
            {
                mPayment = value;
                ThrowPropertyChangedEvent("Payment");
            }
        }

        public BusinessCasesVM BusinessCases
        {
            get
            {
                if (mBusinessCases == null)
                {
                    mBusinessCases = new BusinessCasesVM(Model.business_cases);
                }
                return mBusinessCases;
            }
            set
            {
                mBusinessCases = value;
                ThrowPropertyChangedEvent("BusinessCases");
            }
        }

        #endregion

        #region Interface Implementations
        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement pModel)
        {
            // Model must be set first because the Payment and BusinessCases getters read it when
            // they build their view models; a null model is replaced by an empty one.
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement();
            Model = pModel;
            // Resets the prefix before the sums are appended, so repeated SetValues calls do not
            // stack old text.
            ShortDescription = "CashStatement: ";
            decimal sumPayment = 0;
            // Reading Payment here is what first creates the child from Model.payment, which
            // PaymentVM turns into an empty payment if null.
            if (Payment != null)
            {
                sumPayment = Payment.GetFullAmount();
            }
            decimal sumBc = 0;
            if (BusinessCases != null)
            {
                sumBc = BusinessCases.GetFullAmount();
            }
            // The "C" format follows the current culture's currency symbol and decimals. For
            // example, payment types of 20 and 30 give sumPayment 50, shown after "payment -> ",
            // and business case totals of 45 follow after " bc: ".
            ShortDescription += "payment -> " + sumPayment.ToString("C") + " bc: " + sumBc.ToString("C");
            SetVisibility();
        }

        /// <summary>
        /// Only ever hides; when either child has entries, visibility is left as it was.
        /// </summary>
        private void SetVisibility()
        {
            // PaymentVM.AnythingSet counts only payment types, so a statement that has only
            // per-currency cash amounts and no business cases is still hidden.
            if (!Payment.AnythingSet() && !BusinessCases.AnythingSet())
            {
                SetInvisible();
            }
        }

        public Common_Journal.JournalModels.Taxonomie.Current.CashStatement.CashStatement ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
