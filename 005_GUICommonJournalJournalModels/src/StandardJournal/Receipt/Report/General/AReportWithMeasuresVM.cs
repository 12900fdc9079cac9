/*
 * Abstract base for report view models that carry measures. The constructor stores the report
 * through SetValues, and the grouped measure list is built from it on first read, with this view
 * model passed as its owner.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Documents;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General
{
    public abstract class AReportWithMeasuresVM : AReportVM, IConvertableViewModel<AReportWithMeasures>
    {
        #region member
       
        private GroupedMeasureListVM mMeasures;
        #endregion

        #region constructor

        protected AReportWithMeasuresVM(AReportWithMeasures pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
        }

        #endregion

        #region properties        

        public GroupedMeasureListVM Measures
        {
            get
            {
                // Model must be set before the first read, since it is dereferenced here. If the
                // report has no measures, null is returned and creation is retried on later reads.
                // Once built, the list is not rebuilt when Model changes.
                if (mMeasures == null && Model.Measures != null)
                {
                    mMeasures = new GroupedMeasureListVM(Model.Measures, this);
                }
                return mMeasures;
            }
            set
            {
                mMeasures = value;
                ThrowPropertyChangedEvent("Measures");
            }
        }

        public AReportWithMeasures Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(AReportWithMeasures pModel)
        {
            Model = pModel;
        }

        public AReportWithMeasures ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
