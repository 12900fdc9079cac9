/*
 * Taxable item line for a department. The copy constructor runs the base copy, then sets Taxrates
 * to a new TaxrateList built from the source's rates when the source has any. ToString appends the
 * item's text, or nothing when Item is null, followed by a newline pair.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Department
{
	public class DepartmentPosition : ATaxableItemPosition
	{
		public DepartmentPosition(DepartmentPosition pModel) : base(pModel)
		{
			if (pModel.Taxrates != null)
			{
				this.Taxrates = new TaxrateList(pModel.Taxrates);
			}
		}

		public DepartmentPosition()
		{
		}

		public override string ToString()
		{
			return base.ToString() + Item?.ToString() + "\n\r";
		}
	}
}
