/*
 * Abstract common base for the charge and discount measure view models; it adds no state or
 * behaviour and only forwards the model and the owning report view model to AMeasureWithCounterVM.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.ChargeDiscount
{
    public abstract class AChargeDiscountMeasureVM : AMeasureWithCounterVM
    {
        protected AChargeDiscountMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
        }
    }
}
