/*
 * Abstract base for sellable items that adds sign and sales-neutral flags, group membership and a
 * unit to AListItem. The default constructor sets ItemUnit to None; the copy constructor copies
 * only ID and Name through the base, so flags, group and unit are not copied.
 */
using System.Xml.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.DepartmentGroup;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract
{
    /// <summary>
    /// Lets XmlSerializer recognize a SideDish stored in a member typed as ATaxableItem.
    /// </summary>
    [System.Serializable]
    [XmlInclude(typeof(global::Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish.SideDish))]
    public abstract class ATaxableItem : AListItem
    {
        protected ATaxableItem()
            : base()
        {
            this.ItemUnit = ItemUnits.None;
        }

       protected ATaxableItem(ATaxableItem pModel)
           : base(pModel)
        {
        }

        public bool IsNegativeItem { get; set; }
        public bool IsSalesNeutral { get; set; }

        public long BelongsToGroupID { get; set; }

        public string BelongsToGroupName { get; set; }

        public ItemUnits ItemUnit { get; set; }

        public override string ToString()
        {
            var tString = base.ToString();
            return tString;
        }

        /// <summary>
        /// Equality here means the same ID only; a null argument gives false. This overload does
        /// not override object.Equals, so collections using default equality never call it.
        /// </summary>
        public bool Equals(ATaxableItem pOther)
        {
            if (pOther == null) return false;
            if (this.ID != pOther.ID) return false;
            return true;
        }
    }
}
