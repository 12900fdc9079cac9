/*
 * Abstract list item carrying the sign and sales-neutral flags, group link and unit that
 * Department, Plu and SideDish inherit; XmlInclude lets the XML serializer write and read a
 * SideDish wherever an ATaxableItem is declared.
 */
using System . Xml . Serialization;
using Common_Journal . General . ISO;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . SideDish . Group . Dish;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Abstract
{
    [System.Serializable]
    [XmlInclude ( typeof ( SideDish . Group . Dish . SideDish ) )]
    public abstract class ATaxableItem : AListItem
    {
        protected ATaxableItem ( ) : base ( )
        {
            // New items start with ItemUnits.None; the copy constructor below does not run this
            // line.
            ItemUnit = ItemUnits . None;
        }
        /// <summary>
        /// Copies only ID and Name through AListItem; the flags, group fields and ItemUnit keep
        /// their type defaults.
        /// </summary>
        protected ATaxableItem ( ATaxableItem pModel ) : base ( pModel )
        { }

        public bool IsNegativeItem
        {
            get;
            set;
        }
        public bool IsSalesNeutral
        {
            get;
            set;
        }
        public long BelongsToGroupID
        {
            get;
            set;
        }
        public string BelongsToGroupName
        {
            get;
            set;
        }

        public ItemUnits ItemUnit
        {
            get;
            set;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Equality here means the same ID only, and null is never equal. This is an overload, not
        /// an override of object.Equals, so it is chosen only when the argument's static type is
        /// ATaxableItem or derived; SideDish declares its own overload that compares other fields.
        /// </summary>
        public bool Equals(ATaxableItem pOther)
        {
            if(pOther == null)
            {
                return false;
            }
            if(this.ID != pOther.ID)
            {
                return false;
            }
            return true;
        }
    }
}
