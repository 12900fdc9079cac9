/*
 * Wraps one DayReportMeasure and keeps a currency-formatted text of its Value next to it for
 * display.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.DayReport
{
    public class DayReportMeasureVM : ABaseVM, IConvertableViewModel<DayReportMeasure>
    {
        #region Constructors

        public DayReportMeasureVM(DayReportMeasure pModel)
        {
            SetValues(pModel);
        }

        #endregion

        #region Properties

        public string ValueAsString { get; set; }

        public DayReportMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(DayReportMeasure pModel)
        {
            Model = pModel;
            // Uses the current culture's currency pattern, so 12.5 shows as "$12.50" under en-US;
            // the text is built once here and is not refreshed if Model.Value changes later.
            ValueAsString = Model.Value.ToString("C");
        }

        public DayReportMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
