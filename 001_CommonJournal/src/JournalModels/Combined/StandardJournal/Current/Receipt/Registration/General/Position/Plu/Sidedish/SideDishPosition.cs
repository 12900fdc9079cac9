/*
 * Side dish line for a PLU. Its Equals treats two side dishes as equal when their PositionText
 * matches, ignoring amount, tax rates and item.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.Sidedish
{
	[System.Serializable]
	public class SideDishPosition : ATaxableItemPosition
	{
		//Nothing special for SideDish

		public bool Equals(SideDishPosition pOther)
		{
			if (pOther == null)
			{
				return false;
			}

			if (pOther.PositionText != PositionText)
			{
				return false;
			}
			return true;
		}
	}
}
