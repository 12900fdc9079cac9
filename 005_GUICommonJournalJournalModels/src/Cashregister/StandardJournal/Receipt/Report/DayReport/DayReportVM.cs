/*
 * Wraps a DayReport for display under a StandardJournalVM owner and exposes its measures as
 * DayReportMeasureVM items. SetValues stores the model and substitutes an empty DayReport for
 * null. The measure collection is built from Model.Measures only on its first read.
 */
using System.Collections.ObjectModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.DayReport
{
    using DayReport = Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport.DayReport;
    public class DayReportVM : AReportVM, IConvertableViewModel<DayReport>
    {
        #region Constructors

        public DayReportVM(DayReport pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            SetReceiptCaption("Tage-Bericht", false);
        }

        #endregion

        #region Properties

        private ObservableCollection<DayReportMeasureVM> mMeasures;
        public ObservableCollection<DayReportMeasureVM> Measures
        {
            get
            {
                // Built once on first access; later changes to Model.Measures or a new Model are
                // not picked up unless Measures is assigned again.
                if (mMeasures == null)
                {
                    mMeasures = new ObservableCollection<DayReportMeasureVM>();
                    // A null Measures list gives an empty collection rather than an error.
                    if (Model.Measures != null)
                    {
                        foreach (DayReportMeasure vModel in Model.Measures)
                        {
                            DayReportMeasureVM vMeasure = new DayReportMeasureVM(vModel);
                            mMeasures.Add(vMeasure);
                        }
                    }
                }
                return mMeasures;
            }
            set
            {
                mMeasures = value;
                // Only the setter raises a change notification; the lazy build in the getter does
                // not.
                ThrowPropertyChangedEvent("Measures");
            }
        }

        public DayReport Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(DayReport pModel)
        {
            if (pModel == null)
            {
                pModel = new DayReport();
            }

            Model = pModel;
        }

        public DayReport ToDataTransferObject()
        {
            // Keeps the result non-null even if Model was set to null through its public setter.
            if (Model == null)
            {
                Model = new DayReport();                
            }

            return Model;
        }

        #endregion
    }
}
