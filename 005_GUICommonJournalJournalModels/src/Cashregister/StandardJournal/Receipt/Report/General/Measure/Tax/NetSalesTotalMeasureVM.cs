/*
 * Labels a counter-based tax measure as net sales, setting the caption "Netto-Verkäufe" after the
 * base constructors have run.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;

using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Tax {
    public  class NetSalesTotalMeasureVM : ATaxMeasureVM {
        public NetSalesTotalMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetMeasureCaption("Netto-Verkäufe");
        }
    }
}
