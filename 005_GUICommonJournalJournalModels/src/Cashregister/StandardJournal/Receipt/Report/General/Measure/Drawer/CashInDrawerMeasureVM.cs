/*
 * Wraps a CashInDrawerMeasure and, when the model carries a currency, replaces the caption chosen
 * by ADrawerStateMeasureVM with the currency name.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Drawer
{
    public class CashInDrawerMeasureVM : ADrawerStateMeasureVM, IConvertableViewModel<CashInDrawerMeasure>
    {
        #region Constructors

        public CashInDrawerMeasureVM(CashInDrawerMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Must follow SetValues because SetCaption reads Model.
            SetCaption();
        }

        #endregion

        #region Methods

        private void SetCaption()
        {
            // Without a currency, the caption from the base constructor stays in place, either the
            // individual payment type name or the cash flow type.
            if (Model.Currency != null)
            {
                Caption = Model.Currency.Name;
            }
        }

        #endregion

        #region Properties

        public CashInDrawerMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(CashInDrawerMeasure pModel)
        {
            Model = pModel;
        }

        public CashInDrawerMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
