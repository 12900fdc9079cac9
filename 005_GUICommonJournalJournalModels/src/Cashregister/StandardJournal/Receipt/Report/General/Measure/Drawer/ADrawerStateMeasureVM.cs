/*
 * Abstract base for drawer-state measures that picks a caption during construction, before any
 * derived constructor body runs, so derived classes can overwrite it.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public abstract class ADrawerStateMeasureVM : AMeasureWithCounterVM
    {
        #region Constructors

        protected ADrawerStateMeasureVM(ADrawerStateMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            // The caption is chosen in this order: a null model gives "unbekannte ZA", a non-empty
            // IndividualPaymentTypeName comes next, and otherwise the string form of CashFlowType
            // is used.
            if (pModel == null)
            {
                Caption = "unbekannte ZA";
                return;
            }

            if (!string.IsNullOrEmpty(pModel.IndividualPaymentTypeName))
            {
                Caption = pModel.IndividualPaymentTypeName;
                return;                
            }

            Caption = pModel.CashFlowType.ToString();
        }

        #endregion
    }
}
