/*
 * Presents an ActualDrawerStateReport, setting the drawer's expected value beside the counted one
 * and their difference. SetValues stores the report, substituting an empty one for null, and turns
 * its four decimal amounts into currency-formatted strings for binding. The payment-type and
 * currency lists are built lazily from the stored report the first time they are read. The
 * constructor reads the currency list at once to switch every currency entry into its receipt-view
 * layout. Each setter raises a change notification carrying the property's own name.
 */
using System;
using System.Linq;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.ClerkRegistration.Elements;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.PaymentChangeRegistration;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.General.Currency.Countable;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.ClerkRegistration.ClerkList.Single;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General;

using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PaymentChangeRegistration;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Common.Currency.Countable;
using Common_Journal.JournalModels.Documents;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.ClerkRegistration.ClerkList;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState.Elements;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState.Currency;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ActualDrawerState
{
    /// <summary>
    /// GUI model for ActualDrawerStateReportVM
    /// </summary>
    public class ActualDrawerStateReportVM : AReportVM, IConvertableViewModel<ActualDrawerStateReport>
    {

        #region members
        
        /// <summary>
        /// The four amount fields hold text already formatted by SetValues, not numbers. Assigning
        /// them through the setters bypasses that formatting.
        /// </summary>
        private String mExpected_total_value;
        private String mCounted_total_value;
        private String mDifference;
        private DrawerReportPaymentTypeListVM mElements;
        private String mSimple_value_input;
        private CountableCurrencyListVM mCurrencies;
        #endregion

        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public ActualDrawerStateReportVM(ActualDrawerStateReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            // SetValues must run before SetVisiblilitiesForReceiptView. That method reads
            // Currencies, whose getter dereferences Model.
            SetValues(pModel);
            SetReceiptCaption("Tatsächlicher Ladebestand");
            
            SetVisiblilitiesForReceiptView();

                
        }

        #endregion

        #region properties

        public DrawerReportPaymentTypeListVM Elements
        {
            get
            {
                // Built once from Model.ByPaymentTypes on first read. If the report has no
                // payment-type data, the getter returns null and tries again on each later read.
                if ((mElements == null) && (Model.ByPaymentTypes != null))
                {
                    mElements = new DrawerReportPaymentTypeListVM(Model.ByPaymentTypes);
                }
                return mElements;
            }
            set
            {
                mElements = value;
                ThrowPropertyChangedEvent("Elements");
            }
        }

        public String SimpleValueInput
        {
            get
            {
                return mSimple_value_input;
            }
            set
            {
                mSimple_value_input = value;
                ThrowPropertyChangedEvent("SimpleValueInput");
            }
        }

        public String ExpectedTotalValue
        {
            get
            {
                return mExpected_total_value;
            }
            set
            {
                mExpected_total_value = value;
                ThrowPropertyChangedEvent("ExpectedTotalValue");
            }
        }

        public String CountedTotalValue
        {
            get
            {
                return mCounted_total_value;
            }
            set
            {
                mCounted_total_value = value;
                ThrowPropertyChangedEvent("CountedTotalValue");
            }
        }

        public String Difference
        {
            get
            {
                return mDifference;
            }
            set
            {
                mDifference = value;
                ThrowPropertyChangedEvent("Difference");
            }
        }

        public CountableCurrencyListVM Currencies
        {
            get
            {
                if (mCurrencies == null)
                {
                    // Created on the first read from the report's ByCurrencies and then reused;
                    // later changes to Model do not rebuild it.
                    mCurrencies = new CountableCurrencyListVM(Model.ByCurrencies);
                }
                return mCurrencies;
            }
            set
            {
                mCurrencies = value;
                ThrowPropertyChangedEvent("Currencies");
            }
        }

        /// <summary>
        /// Holds the report that the lazy Elements and Currencies getters read from.
        /// </summary>
        public ActualDrawerStateReport Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(ActualDrawerStateReport pModel)
        {
            if (pModel == null)
            {
                pModel = new ActualDrawerStateReport();
            }
            Model = pModel;
            

            
            // "C" formats with the current culture's currency pattern; for example, under en-US
            // 12.5 becomes "$12.50".
            SimpleValueInput = pModel.SimpleValueInput.ToString("C");
            CountedTotalValue  = pModel.CountedDrawerValue.ToString("C");
            ExpectedTotalValue  = pModel.ExpectedDrawerValue.ToString("C");
            // Difference is copied as the report provides it; nothing here recomputes it from the
            // expected and counted values.
            Difference = pModel.Difference.ToString("C");
        
        }


        

        public ActualDrawerStateReport ToDataTransferObject()
        {

            return Model;
        }

        #endregion

        #region methods

        public Boolean ContainingExpectedValues()
        {
            return false;
        }

        /// <summary>
        /// sets vistiblilites for rendering in receipt view
        /// </summary>
        private void SetVisiblilitiesForReceiptView()
        {
            // Currencies is non-null once its getter has run, but its Items collection can still
            // be null. Both are checked before each entry is switched to its receipt-view
            // visibility.
            if ((Currencies != null) && (Currencies.Items != null))
            {
                foreach (var item in Currencies.Items)
                {
                    item.SetVisiblitiesForReceiptView();
                }
            }
        }
      
        #endregion
    }
}
