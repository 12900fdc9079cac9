/*
 * Abstract base for list items with a numeric ID and a Name; the copy constructor copies both and
 * leaves defaults on a null model, and ToString joins them with a space.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract
{
    [System.Serializable]
    public abstract class AListItem
    {
        protected AListItem(AListItem pModel)
        {
            if (pModel == null) return;
            this.ID = pModel.ID;
            this.Name = pModel.Name;
        }

        protected AListItem() { }

        public long ID { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            var tString = this.ID + " " + this.Name;
            return tString;
        }
    }
}
