/*
 * Wraps an OldestElektronicJournal model under a StandardJournalVM owner and inherits the
 * "EJ-Report" caption from AEJReportVM. SetValues keeps the model as passed, and
 * ToDataTransferObject hands back that stored instance unchanged.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.EJReport
{
    public class OldestElectronicJournalVM : AEJReportVM, IConvertableViewModel<OldestElektronicJournal>
    {
        #region Constructors

        public OldestElectronicJournalVM(OldestElektronicJournal pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public OldestElektronicJournal Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(OldestElektronicJournal pModel)
        {
            Model = pModel;
        }

        /// <summary>
        /// Returns null if the constructor or SetValues received null, since no empty model is
        /// substituted.
        /// </summary>
        public OldestElektronicJournal ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
