/*
 * Adds a lazily built, grouped list of measures to a report view model. Like the other derived
 * reports, it declares its own Model of the more specific type. Its constructor stores the model
 * there after the base constructor has filled the base Model with the same object.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList;

using System.Windows;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General
{
    public abstract class AReportWithMeasuresVM : AReportVM, IConvertableViewModel<AReportWithMeasures>
    {
        #region Membervariables
        private GroupedMeasureListVM mMeasures;
        #endregion

        #region Constructor
        protected AReportWithMeasuresVM(AReportWithMeasures pModel, StandardJournalVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
        }
        #endregion

        #region Public Methods
        public GroupedMeasureListVM Measures
        {
            get
            {
                // Created on first read, with this report passed as owner. It stays null while the
                // model has no measures.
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
        public AReportWithMeasures Model { get; set; }
        /// <summary>
        /// Only stores the model; no display values are derived here.
        /// </summary>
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
