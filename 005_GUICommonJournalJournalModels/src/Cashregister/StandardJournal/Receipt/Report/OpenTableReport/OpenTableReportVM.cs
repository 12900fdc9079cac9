/*
 * Shows an open tables report. It passes the report to the general report base, then keeps it
 * again under its own typed Model, sets the caption, and builds the table list lazily from that
 * Model on first read. A null report is replaced by an empty one, so the table list can still be
 * built. The model type is written with global:: because, inside this namespace, the simple name
 * OpenTableReport would resolve to the enclosing namespace rather than the model class.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.OpenTableReport.Elements;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.OpenTableReport
{
    public class OpenTableReportVM : AReportVM, IConvertableViewModel<global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport>
    {
        private TableInformationListVM mTableInformations;

        #region Constructor
        public OpenTableReportVM(global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {

            SetValues(pModel);

            // Runs after the base constructor's caption call, so this caption is the last one set.
            SetReceiptCaption("Offene-Tische-Bericht", false);
        }
        #endregion

        #region Public Methods

        public TableInformationListVM TableInformations
        {
            get
            {
                // Created even when Model.Tables is null, because TableInformationListVM
                // substitutes an empty list. Unlike the other lazy lists here, this one never
                // stays null after the first read.
                if (mTableInformations == null)
                {
                    mTableInformations = new TableInformationListVM(Model.Tables);
                }
                return mTableInformations;
            }
            set
            {
                mTableInformations = value;

                ThrowPropertyChangedEvent("TableInformations");
            }
        }

        public global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport Model { get; set; }
        public void SetValues(global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport pModel)
        {
            if (pModel == null)
            {
                pModel = new global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport();
            }

            Model = pModel;
        }

        public global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new global::Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport.OpenTableReport();
            }
            return Model;
        }
        #endregion
    }
}
