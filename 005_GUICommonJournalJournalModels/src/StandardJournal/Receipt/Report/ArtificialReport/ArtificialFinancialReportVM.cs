/*
 * Shows an ArtificialFinancialReport using the financial report view model it derives from.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.FinancialReport;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ArtificialReport
{
    public class ArtificialFinancialReportVM : FinancialReportVM, IConvertableViewModel<ArtificialFinancialReport >
    {
        #region constructors

        public ArtificialFinancialReportVM(ArtificialFinancialReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {            
            // The base constructor has already stored pModel and set the caption. This call keeps
            // a second reference in this class's own Model, which hides the base FinancialReport
            // property. When pModel is null, the base returns before setting any caption.
            SetValues(pModel);
        }

        #endregion

        #region properties

        public ArtificialFinancialReport Model
        {
            get;
            set;
        }

        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(ArtificialFinancialReport pModel)
        {
            Model = pModel;
        }        

        public ArtificialFinancialReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
