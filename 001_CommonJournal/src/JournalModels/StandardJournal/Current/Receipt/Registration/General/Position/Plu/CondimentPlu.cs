/*
 * A condiment line that is a PluPosition whose ToString puts "Condiment " before the base text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu
{
    public class CondimentPlu : PluPosition
    {
        public override string ToString()
        {
            return "Condiment " + base.ToString();
        }
    }
}
