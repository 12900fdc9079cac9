using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table
{
		/// <summary>
		/// When the digitalService accesses a AIDEADescriptionTable in a generic way,
		/// it needs actually a object that implements the interface. The creation of
		/// generic IDEADescriptionTableVM are a workaround.
		/// </summary>
		public class GenericIDEADescriptionTableVM : AIDEADescriptionTableVM
		{
			public GenericIDEADescriptionTableVM(AIDEADescriptionTable pModel, IDEADescriptionTableListVM pOwner) : base (pModel, pOwner)
			{}

			/// <summary>
			/// Row 1 maps to index 0 and row 5 to index 4; row 0 stays at index 0, so rows 0 and 1
			/// both select the first row.
			/// </summary>
			public override void SelectRowByRowNumber(long pRowNumber)
			{
				// digitalService command is 1 based, we use 0 based index (visible)
				if (pRowNumber != 0)
				{
					pRowNumber--;
				}

				this.SelectedIndex = pRowNumber;
			}
		}
}
