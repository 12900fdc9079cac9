/*
 * Abstract base holding a numeric ID and a Name, with a copy constructor and a text form that the
 * accountable, taxable and group items build on.
 */
namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Abstract
{
    [System.Serializable]
    public abstract class AListItem
    {
        protected AListItem ( AListItem pModel )
        {
            // With a null model the new item keeps ID 0 and a null Name.
            if(pModel == null )
            {
                return;
            }
            ID = pModel.ID;
            Name = pModel.Name;
        }

        protected AListItem ( )
        {
           
        }

        public long ID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public override string ToString()
        {
            // ID 7 and Name "Tea" give "7 Tea"; a null Name gives "7 " with a trailing space.
            return this.ID.ToString() + " " + this.Name;
        }
    }

}
