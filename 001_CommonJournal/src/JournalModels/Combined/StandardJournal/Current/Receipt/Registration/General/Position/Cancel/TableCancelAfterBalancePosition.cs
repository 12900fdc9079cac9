/*
 * Cancel line whose ToString returns only a fixed label, without the base text that the other
 * cancel classes extend.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Receipt;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
	public class TableCancelAfterBalancePosition : ACancelPosition
	{
		public override string ToString()
		{
			return "Cancel after balance (table)";
		}
	}
}
