/*
 * Wraps a CombinationReport for display under a StandardJournalVM owner and hands the same
 * instance back through ToDataTransferObject. The constructor passes the raw model to the base,
 * then stores it through SetValues and sets the receipt caption "Kombinations-Bericht".
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.CombinationReports;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.Combination
{
    public class CombinationReportVM : AReportVM, IConvertableViewModel<CombinationReport>
    {
        #region Constructors

        public CombinationReportVM(CombinationReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {

            // The base constructor has already received pModel as given, possibly null; only Model
            // gets the empty substitute.
            SetValues(pModel);
            SetReceiptCaption("Kombinations-Bericht", false);
        }

        #endregion

        #region Properties
        public CombinationReport Model { get; set; }
        #endregion

        #region Methods

        public void SetValues(CombinationReport pModel)
        {
            if(pModel == null)
                pModel = new CombinationReport();

            Model = pModel;
        }

        public CombinationReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
