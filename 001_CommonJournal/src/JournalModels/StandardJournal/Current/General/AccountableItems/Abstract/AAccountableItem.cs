/*
 * Abstract base that declares no members of its own; both constructors forward to AListItem, and
 * ToString returns the base text unchanged.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract
{
    [System.Serializable]
    public abstract class AAccountableItem : AListItem
    {
       protected AAccountableItem(AAccountableItem pModel) : base(pModel)
        {
        }

        protected AAccountableItem() : base() { }

        public override string ToString()
        {
            var tString = base.ToString();
            return tString;
        }
    }
}
