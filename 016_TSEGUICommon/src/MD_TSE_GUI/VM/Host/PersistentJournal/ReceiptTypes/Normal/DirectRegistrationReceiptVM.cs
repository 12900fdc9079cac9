/*
 * Builds a direct-registration receipt step by step: positions are added first, then payments.
 * Either FinalizeReceipt or a payment call closes the receipt by raising ReceiptFinished. Before
 * every close and every payment, the tax-rate list is rebuilt from the positions, so taxes match
 * the positions at those points instead of being updated one position at a time. Adding a position
 * raises ReceiptUpdated. The position, tax-rate and payment lists are each created on first read.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;

using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Head;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Payment;

using TSE_GUICommon.ReceiptData;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal
{
    public class DirectRegistrationReceiptVM : AReceiptVM
    {
        private TaxrateListVM mTaxrateList;
        private PositionListVM mPositionList;
        private PaymentElementListVM mPaymentElementList;

        /// <summary>
        /// The base constructor has already set Head, so the caption is written onto that existing
        /// head.
        /// </summary>
        public DirectRegistrationReceiptVM()
        {
            if (Head == null)
            {
                Head = new ReceiptHeadVM();
            }
            Head.TypeCaption = "DirectRegistration";
        }

        public PositionListVM PositionList
        {
            get
            {
                if (mPositionList == null)
                {
                    mPositionList = new PositionListVM();
                }
                return mPositionList;
            }
            set
            {
                mPositionList = value;
                ThrowPropertyChangedEvent("PositionList");
            }
        }

        public TaxrateListVM TaxrateList
        {
            get
            {
                if (mTaxrateList == null)
                {
                    mTaxrateList = new TaxrateListVM();
                }
                return mTaxrateList;
            }
            set
            {
                mTaxrateList = value;
                ThrowPropertyChangedEvent("TaxrateList");
            }
        }

        public PaymentElementListVM PaymentElementList
        {
            get
            {
                if (mPaymentElementList == null)
                {
                    mPaymentElementList = new PaymentElementListVM();
                }
                return mPaymentElementList;
            }
            set
            {
                mPaymentElementList = value;
                ThrowPropertyChangedEvent("Payment");
            }
        }

        /// <summary>
        /// Replaces the whole tax-rate list with the one derived from the positions instead of
        /// merging, so any rates set earlier are dropped. The PositionList getter creates an empty
        /// list when needed, so this branch is always taken.
        /// </summary>
        public void CalculateTaxesByPositions()
        {
            if (PositionList != null)
            {
                TaxrateListVM lTaxes = PositionList.GetAllTaxes();
                TaxrateList = lTaxes;
                return;
            }
        }

        public bool PositionsExists()
        {
            // True only when there is at least one item. An empty or missing items collection
            // counts as no positions.
            return (PositionList != null) && (PositionList.Items != null) && (PositionList.Items.Count > 0);
        }

        /// <summary>
        /// Taxes are computed before the event so that listeners see the final tax rates.
        /// </summary>
        public void FinalizeReceipt()
        {
            CalculateTaxesByPositions();
            OnReceiptFinished();
        }

        public PositionVM GetLastPosition()
        {
            if(PositionList == null)
            {
                return null;
            }
            return PositionList.GetLastItem();
        }

        /// <summary>
        /// Raising ReceiptUpdated after the add lets listeners redraw with the new position
        /// included.
        /// </summary>
        public void AddPosition(PositionVM pPosition)
        {
            if (PositionList == null)
            {
                PositionList = new PositionListVM();
            }
            PositionList.Add(pPosition);
            OnReceiptUpdated();
        }

        /// <summary>
        /// Pays the full current total in one payment of the given type, then closes the receipt.
        /// Payments already on the receipt are not taken into account. With positions totalling
        /// 12.50, one payment of 12.50 is added and ReceiptFinished is raised.
        /// </summary>
        public void AddFullPaymentByType(DSFinVKPaymentType pPaymentType, CurrencyCodes pCurrency = CurrencyCodes.EUR, string pIndividualCaption = "")
        {
            CalculateTaxesByPositions();
            decimal lPaymentAmount = 0;
            if (PositionList != null)
            {
                lPaymentAmount = PositionList.GetTotalSum();
            }

            if (PaymentElementList == null)
            {
                PaymentElementList = new PaymentElementListVM();
            }

            PaymentElementVM lNewPayment = new PaymentElementVM(1, pPaymentType, pCurrency, "") { Value = lPaymentAmount, IndividualCaption = pIndividualCaption };
            PaymentElementList.Add(lNewPayment);

            OnReceiptFinished();
        }

        /// <summary>
        /// Adds a payment of pAmount. Change is only added when what has been paid is above the
        /// total owed and pAddReturnMoney is set. ReceiptFinished is raised only in that case.
        /// </summary>
        public void AddPayment(DSFinVKPaymentType pPaymentType, CurrencyCodes pCurrencyCode, string pIndividualTypeCaption, decimal pAmount, bool pAddReturnMoney)
        {
            CalculateTaxesByPositions();
            decimal lPaymentAmount = 0;
            if (PositionList != null)
            {
                lPaymentAmount = PositionList.GetTotalSum();
            }

            // The payment carries the amount handed over, not the amount owed. The owed total is
            // used only to decide on change.
            PaymentElementVM lNewPayment = new PaymentElementVM(1, pPaymentType, pCurrencyCode, "") { Value = pAmount, IndividualCaption = pIndividualTypeCaption };
            if (PaymentElementList == null)
            {
                PaymentElementList = new PaymentElementListVM();
            }
            PaymentElementList.Add(lNewPayment);
            decimal lPaid = PaymentElementList.GetTotalPaymentAmount();
            if(lPaid > lPaymentAmount && pAddReturnMoney)
            {
                // Owed minus paid, so the value is negative. For example, 8.00 owed and 10.00 paid
                // gives -2.00.
                decimal lReturnMoney = lPaymentAmount - lPaid;
                // Change is always booked as cash in the currency of the payment, whatever type
                // was paid with.
                PaymentElementVM lReturn = new PaymentElementVM(1, DSFinVKPaymentType.Bar, pCurrencyCode, "") { Value = lReturnMoney, IndividualCaption = "Return Money" };
                PaymentElementList.Add(lReturn);

                OnReceiptFinished();
            }
        }

        /// <summary>
        /// Wraps a single value, with its tax ID and rate, in a new position and passes it to the
        /// other overload, so ReceiptUpdated is raised here too.
        /// </summary>
        public void AddPosition(decimal pPosition, string pPositionText, int pTaxID, decimal pRate)
        {
            PositionVM lNewPosition = new PositionVM();
            lNewPosition.PositionText = pPositionText;
            lNewPosition.AddValue(pPosition, pTaxID, pRate);
            AddPosition(lNewPosition);
        }
    }
}
