/*
 * Wraps a LatestElectronicJournalReport under a StandardJournalVM owner; the caption "EJ-Report"
 * comes from AEJReportVM. The model is stored as given, null included, and ToDataTransferObject
 * returns that same stored instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.EJReport
{
    public class LatestEJReportVM : AEJReportVM, IConvertableViewModel<LatestElectronicJournalReport>
    {
        #region Constructors

        public LatestEJReportVM(LatestElectronicJournalReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public LatestElectronicJournalReport Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(LatestElectronicJournalReport pModel)
        {
            // There is no null check here, unlike the day and combination reports, so a null model
            // stays null.
            Model = pModel;
        }

        public LatestElectronicJournalReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
