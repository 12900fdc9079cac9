/*
 * A PLU position for a linked item; only ToString differs, putting "Link Plu: " before the base
 * text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
    public class LinkPluPosition : PluPosition
    {
        public override string ToString()
        {
            return "Link Plu: " + base.ToString();
        }
    }
}
