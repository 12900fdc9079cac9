/*
 * Abstract list item whose copy constructor copies ID and Name itself, after the parameterless
 * AListItem constructor has run implicitly; ToString adds nothing to the base text.
 */
namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Abstract
{
    [System.Serializable]
    public abstract class AAccountableItem : AListItem
    {
        protected AAccountableItem ( AAccountableItem pModel )
        {
            // A null model leaves ID at 0 and Name null instead of throwing.
            if( pModel == null )
            {
                return;
            }
            ID = pModel . ID;
            Name = pModel . Name;
        }

        protected AAccountableItem ( )
        {
        }

        public override string ToString ( )
        {
        
            return base.ToString();
        }
    }
}
