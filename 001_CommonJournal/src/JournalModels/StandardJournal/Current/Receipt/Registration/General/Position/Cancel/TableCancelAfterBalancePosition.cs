/*
 * Cancel position whose text is a fixed label that ignores all inherited position and tax text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
    public class TableCancelAfterBalancePosition : ACancelPosition
    {
        public override string ToString()
        {
            return "Cancel after balance (table)";
        }
    }
}
