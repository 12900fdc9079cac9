/*
 * Taxable item with a PluType and a link to its Department; the link is skipped in XML and is
 * copied by reference.
 */
using System . Xml . Serialization;
using Common_Journal . JournalModels . CashregisterJournal . P1P2BasedModel . Enum;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General.AccountableItems . Abstract;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General.AccountableItems . Department;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Plu
{
    [System.Serializable]
    public class Plu : ATaxableItem
    {
        public Plu ( )
        {
        }
        /// <summary>
        /// ID and Name come from the base chain; a null model yields an empty Plu.
        /// BelongsToDepartment is shared, while PluType and the ATaxableItem fields are not copied.
        /// </summary>
        public Plu ( Plu pModel ) : base ( pModel )
        {
            if(pModel == null )
            {
                return;
            }
            BelongsToDepartment = pModel . BelongsToDepartment;
        }
        public PluType PluType
        {
            get;
            set;
        }
        [XmlIgnore]
        public Department . Department BelongsToDepartment
        {
            get;
            set;
        }

        public override string ToString()
        {
            // ID 12 and Name "Tea" give "12 Tea ID: 12".
            return base.ToString() + " ID: " + this.ID.ToString();
        }
    }
}
