/*
 * Item position whose copy constructor gives the copy its own TaxrateList built from the source's,
 * instead of the shared list the base copy assigns; its text appends the item.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Department
{
    public class DepartmentPosition : ATaxableItemPosition
    {
        public DepartmentPosition(DepartmentPosition pModel)
            : base(pModel)
        {
            if (pModel.Taxrates != null)
            {
                Taxrates = new TaxrateList(pModel.Taxrates);
            }
        }


        public DepartmentPosition() { }

        public override string ToString()
        {
            var result = base.ToString();
            result += Item + "\n\r";

            return result;
        }
    }
}
