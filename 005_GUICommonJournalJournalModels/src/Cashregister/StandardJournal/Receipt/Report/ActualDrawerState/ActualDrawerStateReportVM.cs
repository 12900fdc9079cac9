/*
 * Presents an actual drawer state report as display strings. The constructor first hands the model
 * to the general report base. It then stores the model again under this class's own typed Model,
 * formats the four money amounts as currency text, sets the caption and prepares each countable
 * currency for receipt view. The payment type list and the currency list are built lazily from the
 * typed Model on first read. That Model must therefore be set before either list is read, which is
 * why SetValues runs first in the constructor.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState.Elements;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General.Currency.Countable;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.ActualDrawerState
{
    public class ActualDrawerStateReportVM : AReportVM, IConvertableViewModel<ActualDrawerStateReport>
    {
        #region Membervariables
        private string mExpected_total_value;
        private string mCounted_total_value;
        private string mDifference;
        private DrawerReportPaymentTypeListVM mElements;
        private string mSimple_value_input;

        private CountableCurrencyListVM mCurrencies;
        #endregion

        #region Constructor
        public ActualDrawerStateReportVM(ActualDrawerStateReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {

            // Must run before SetVisiblilitiesForReceiptView, because that method reads
            // Currencies, and its getter dereferences this class's Model.
            SetValues(pModel);

            // Runs after the base constructor's own SetReceiptCaption call, so this caption is the
            // last one set.
            SetReceiptCaption("Tatsächlicher Ladebestand", false);

            SetVisiblilitiesForReceiptView();
        }
        #endregion

        #region Public Methods

        public DrawerReportPaymentTypeListVM Elements
        {
            get
            {
                // Built once on first read. It stays null while the model has no payment types, so
                // bindings get null rather than an empty list.
                if (mElements == null && Model.ByPaymentTypes != null)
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

        public string SimpleValueInput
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

        public string ExpectedTotalValue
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

        public string CountedTotalValue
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

        public string Difference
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
                // Unlike Elements, this getter does not check Model.ByCurrencies for null and
                // passes it on as it is.
                if (mCurrencies == null)
                {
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
        /// Declared again with the report's own type, so this class holds a second Model beside the
        /// base one. The base constructor fills the base Model and SetValues fills this one, both
        /// with the same object, unless pModel is null; then only this one gets a new empty report.
        /// </summary>
        public ActualDrawerStateReport Model { get; set; }
        public void SetValues(ActualDrawerStateReport pModel)
        {
            if (pModel == null)
            {
                // A null model is swapped for an empty report, so the formatting below and the
                // lazy lists have an object to read.
                pModel = new ActualDrawerStateReport();
            }

            Model = pModel;

            // The "C" format follows the current culture; for example 12.5 becomes "12,50 €" under
            // de-DE. The strings are fixed here and are not refreshed if the model changes later.
            SimpleValueInput = pModel.SimpleValueInput.ToString("C");

            CountedTotalValue = pModel.CountedDrawerValue.ToString("C");

            ExpectedTotalValue = pModel.ExpectedDrawerValue.ToString("C");

            Difference = pModel.Difference.ToString("C");
        }
        public ActualDrawerStateReport ToDataTransferObject()
        {
            return Model;
        }

        /// <summary>
        /// Returns false for every instance of this report type.
        /// </summary>
        public bool ContainingExpectedValues()
        {
            return false;
        }

        private void SetVisiblilitiesForReceiptView()
        {
            if (Currencies != null && Currencies.Items != null)
            {
                foreach (CountableCurrencyVM currency in Currencies.Items)
                {
                    currency.SetVisiblitiesForReceiptView();
                }
            }
        }
        #endregion
    }
}
