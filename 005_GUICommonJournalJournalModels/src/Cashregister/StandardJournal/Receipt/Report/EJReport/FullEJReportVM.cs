/*
 * Wraps a FullElectronicJournalReport under a StandardJournalVM owner and keeps the "EJ-Report"
 * caption from AEJReportVM. SetValues stores the model with no null substitution, so
 * ToDataTransferObject returns exactly the instance last stored, null included.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.EJReport
{
    public class FullEJReportVM : AEJReportVM, IConvertableViewModel<FullElectronicJournalReport>
    {
        #region Constructors

        public FullEJReportVM(FullElectronicJournalReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            // Runs after the base constructors, which have already received the same model.
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public FullElectronicJournalReport Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(FullElectronicJournalReport pModel)
        {
            Model = pModel;
        }

        public FullElectronicJournalReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
