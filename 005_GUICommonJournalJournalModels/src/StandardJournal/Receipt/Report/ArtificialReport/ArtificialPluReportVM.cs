/*
 * Shows an ArtificialPluReport through the item report view model it derives from.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.PluReport;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.ArtificialReport
{
    public class ArtificialPluReportVM : PluReportVM, IConvertableViewModel<ArtificialPluReport >
    {
        public ArtificialPluReportVM(ArtificialPluReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            // The base constructor has already stored the report, copied its sums and set the
            // caption; this stores it again in this class's own Model. For a null argument, the
            // base substitutes an empty PluReport while this Model stays null.
            SetValues(pModel);
        }

        #region properties

        public ArtificialPluReport Model
        {
            get;
            set;
        }

        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(ArtificialPluReport pModel)
        {
            Model = pModel;
        }        

        public ArtificialPluReport ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
