/*
 * Base view model for report receipts. It extends the receipt view model with report mode,
 * interval, number and the receipts a report contains, all as bindable values. The constructor
 * fills these from the model through SetValues, records the owning journal, sets a general caption
 * and a magenta color. The derived reports shown here call SetReceiptCaption again afterwards, so
 * their caption is the one kept. The report number and the contained receipts are hidden through
 * their visibility properties when the model has nothing to show.
 */
using System.Windows;
using System.Windows.Media;

using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General
{
    public abstract class AReportVM : AReceiptVM, IConvertableViewModel<AReport>
    {
        #region Constructor
        protected AReportVM(AReport pModel, StandardJournalVM pOwner) : base(pModel, pOwner)
        {
            // SetValues is non-virtual, so this call always runs the base version with the general
            // AReport, even in derived reports that declare their own SetValues.
            SetValues(pModel);

            BelongsToJournal = pOwner;
            SetReceiptCaption("Allgemeiner Bericht", false);

            Color = new SolidColorBrush(Colors.Magenta);
        }

        #endregion

        #region Properties

        private string mReportModeAsString;

        public string ReportModeAsString
        {
            get
            {
                return mReportModeAsString;
            }
            set
            {
                mReportModeAsString = value;

                ThrowPropertyChangedEvent("ReportModeAsString");
            }
        }

        private string mReportInterval;

        public string ReportInterval
        {
            get
            {
                return mReportInterval;
            }
            set
            {
                mReportInterval = value;

                ThrowPropertyChangedEvent("ReportInterval");
            }
        }

        private string mReportNumber;

        public string ReportNumber
        {
            get
            {
                return mReportNumber;
            }
            set
            {
                mReportNumber = value;

                ThrowPropertyChangedEvent("ReportNumber");
            }
        }

        private ReceiptListVM mContainingReceipts;

        public ReceiptListVM ContainingReceipts
        {
            get
            {
                // Built once from the model's receipt list, and stays null if the model has none.
                // SetValues reads this getter, so for a non-null model the list is created while
                // the constructor runs.
                if (mContainingReceipts == null && Model.ContainingReceipts != null)
                {
                    mContainingReceipts = new ReceiptListVM(Model.ContainingReceipts, BelongsToJournal);
                }
                return mContainingReceipts;
            }
            set
            {
                mContainingReceipts = value;

                ThrowPropertyChangedEvent("ContainingReceipts");
            }
        }
        #endregion

        #region Public Methods

        public AReport Model { get; set; }
        public void SetValues(AReport pModel)
        {
            // A null model ends here, which leaves all strings null and both visibility properties
            // at their default Visible.
            Model = pModel;

            if (Model == null)
            {
                return;
            }

            // An interval of zero or below leaves ReportInterval null instead of showing "0".
            if (Model.ReportInterval > 0)
            {
                ReportInterval = Model.ReportInterval.ToString();
            }
            ReportModeAsString = Model.ReportMode.ToString();

            // A positive ID is shown as its number; for example 42 gives "42". Otherwise
            // ReportNumber stays null and its row is collapsed.
            if (Model.ReportID > 0)
            {
                ReportNumber = Model.ReportID.ToString();
            }
            else
            {
                ReportNumberVisibility = Visibility.Collapsed;
            }



            // Collapses the receipts section when the list is missing or holds no items.
            if (ContainingReceipts == null || ContainingReceipts.Items == null || ContainingReceipts.Items.Count < 1)
            {
                ContainingReceiptsVisibility = Visibility.Collapsed;
            }
        }

        private Visibility mContainingReceiptsVisibility;

        public Visibility ContainingReceiptsVisibility
        {
            get { return mContainingReceiptsVisibility; }
            set
            {
                mContainingReceiptsVisibility = value;

                ThrowPropertyChangedEvent("ContainingReceiptsVisibility");
            }
        }

        private Visibility mReportNumberVisibility;

        public Visibility ReportNumberVisibility
        {
            get { return mReportNumberVisibility; }
            set
            {
                mReportNumberVisibility = value;

                ThrowPropertyChangedEvent("ReportNumberVisibility");
            }
        }


        public AReport ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
