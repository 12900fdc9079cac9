/*
 * Wraps a NetTotalMeasure and labels it "Net total"; SetValues stores the model unchanged, null
 * included, and ToDataTransferObject hands back that instance.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Turnover
{
    public class NetTotalMeasureVM : ATurnoverMeasureVM, IConvertableViewModel<NetTotalMeasure>
    {
        #region Constructors

        public NetTotalMeasureVM(NetTotalMeasure pModel, AReportWithMeasuresVM pOwner)
            : base(pModel, pOwner)
        {
            SetValues(pModel);
            // Replaces the default caption from ATurnoverMeasureVM; C# runs base constructors
            // first, so this assignment always comes after that default.
            Caption = "Net total";
        }

        #endregion

        #region Properties

        public NetTotalMeasure Model { get; set; }

        #endregion

        #region Methods

        public void SetValues(NetTotalMeasure pModel)
        {
            Model = pModel;
        }

        public NetTotalMeasure ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
