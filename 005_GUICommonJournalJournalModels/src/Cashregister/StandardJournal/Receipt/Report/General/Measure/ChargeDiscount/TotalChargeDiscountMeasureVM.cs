/*
 * Wraps the TotalChargeDiscountMesaure model under the fixed caption "Rabatte / Aufschläge
 * gesamt". SetValues and ToDataTransferObject both replace a null model with one built from (0,
 * 0), so ToDataTransferObject never returns null.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.ChargeDiscount
{
    public class TotalChargeDiscountMeasureVM : AChargeDiscountMeasureVM, IConvertableViewModel<TotalChargeDiscountMesaure>
    {
        #region Constructors

        public TotalChargeDiscountMeasureVM(TotalChargeDiscountMesaure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            // The base constructors receive pModel as given; only this class's Model gets the (0,
            // 0) substitute.
            SetValues(pModel);
            SetCaption("Rabatte / Aufschläge gesamt");
        }

        #endregion

        #region Methods

        public TotalChargeDiscountMesaure Model { get; set; }

        public void SetValues(TotalChargeDiscountMesaure pModel)
        {
            if (pModel == null)
            {
                pModel = new TotalChargeDiscountMesaure(0, 0);
            }

            Model = pModel;
        }

        public TotalChargeDiscountMesaure ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TotalChargeDiscountMesaure(0, 0);                
            }

            return Model;
        }

        #endregion
    }
}
