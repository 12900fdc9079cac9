/*
 * Wraps a ForclyClosedTablesMeasure under a caption set through SetMeasureCaption. Both SetValues
 * and ToDataTransferObject substitute a new empty measure for null, so a caller of
 * ToDataTransferObject never gets null back.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Report.General.Measure.SalesNeutral
{
	public class ForclyClosedTablesMeasureVM : ASalesNeutralMeasureVM, IConvertableViewModel<ForclyClosedTablesMeasure>
	{
		public ForclyClosedTablesMeasureVM(ForclyClosedTablesMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
		{
			SetValues(pModel);
			SetMeasureCaption("Erzwungen geschlossene Tische");
		}

		public ForclyClosedTablesMeasure Model { get; set; }

		public void SetValues(ForclyClosedTablesMeasure pModel)
		{
			if (pModel == null)
			{
				pModel = new ForclyClosedTablesMeasure();
			}

			Model = pModel;
		}

		public ForclyClosedTablesMeasure ToDataTransferObject()
		{
			// This check covers a null that is assigned through the public Model setter after
			// construction. The new instance is also stored, so later calls return the same
			// object.
			if (Model == null)
				Model = new ForclyClosedTablesMeasure();

			return Model;
		}
	}
}
