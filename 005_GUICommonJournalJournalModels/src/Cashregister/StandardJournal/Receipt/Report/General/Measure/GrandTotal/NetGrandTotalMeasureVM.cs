/*
 * Shows a net grand total measure under the caption "Netto Grand-Total". The base constructor runs
 * first with the same model. This class then stores the model again in its own typed Model
 * property, which ToDataTransferObject returns.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using GUI_Common_Journal.Common;


namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.GrandTotal {
    public class NetGrandTotalMeasureVM : AGrandTotalMeasureVM, IConvertableViewModel<NetGrandTotalMeasure> {
        /// <summary>
        /// Constructor
        /// </summary>
        public NetGrandTotalMeasureVM(NetGrandTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) {
            SetValues(pModel);
            // Set after the base constructors have run, so this caption replaces any caption they
            // set.
            Caption = "Netto Grand-Total";
        }
        #region Properties
        public NetGrandTotalMeasure Model { get; set; }
        #endregion
        #region Methods
        public void SetValues(NetGrandTotalMeasure pModel) {
            Model = pModel;
        }
        public NetGrandTotalMeasure ToDataTransferObject() {
            return Model;
        }
        #endregion
    }
}
