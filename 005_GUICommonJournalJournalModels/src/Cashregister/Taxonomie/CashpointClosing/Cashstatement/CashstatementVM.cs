/*
 * Summarises a cash statement for display. SetValues stores the model, builds the payment and
 * business-case child view models through their lazy getters, and composes ShortDescription from
 * both totals. If neither child holds any entries, the statement is marked invisible. Children are
 * created from Model on first access and then cached, so Model has to be assigned before either
 * getter is read.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.BusinessCases;
using GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement.Payment;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Cashstatement
{
    public class CashstatementVM : ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement>
    {
        #region Private properties

        private BusinessCasesVM mBusinessCases;
        private string mShortDescription;
        private PaymentVM mPayment;

        #endregion

        #region Constructors

        public CashstatementVM(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement pModel)
        {
            SetValues(pModel);
        }
        public string ShortDescription
        {
            get { return mShortDescription; }
            set
            {
                mShortDescription = value;
                ThrowPropertyChangedEvent("ShortDescription");
            }
        }

        public PaymentVM Payment
        {
            get
            {
                // Lazily wraps Model.payment, so this getter returns null only if null was
                // assigned through the setter.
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
                // Wraps Model.business_cases on first access; BusinessCasesVM itself turns a null
                // collection into an empty one.
                if (mBusinessCases == null)
                    mBusinessCases = new BusinessCasesVM(Model.business_cases);

                return mBusinessCases;
            }
            set
            {
                mBusinessCases = value;
                ThrowPropertyChangedEvent("BusinessCases");
            }
        }

        #endregion

        #region Public methods

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement Model { get; set; }

        /// <summary>
        /// A null model is replaced by an empty one, so the Payment and BusinessCases getters can
        /// always read it.
        /// </summary>
        public void SetValues(Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement pModel)
        {
            if (pModel == null)
                pModel = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement();

            // Model must be set before Payment and BusinessCases are read below, because their
            // getters build the child view models from it.
            Model = pModel;

            ShortDescription = "CashStatement: ";
            decimal paymentAmount = 0;
            if (Payment != null)
            {
                paymentAmount = Payment.GetFullAmount();
            }
            decimal bcAmount = 0;
            if (BusinessCases != null)
            {
                bcAmount = BusinessCases.GetFullAmount();
            }
            // Amounts use the current culture's currency format; with en-US, a payment total of
            // 12.5 and a business-case total of 7 give "CashStatement: payment -> $12.50 bc:
            // $7.00".
            ShortDescription += "payment -> " + paymentAmount.ToString("C") + " bc: " + bcAmount.ToString("C");

            SetVisibility();
        }

        private void SetVisibility()
        {
            // Only hides the statement: when either child has entries nothing changes here, so
            // this method never makes an item visible again.
            if (!Payment.AnythingSet() && !BusinessCases.AnythingSet())
            {
                SetInvisible();

            }
        }

        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
