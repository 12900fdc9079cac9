/*
 * Taxable item line with no members beyond ATaxableItemPosition.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Securtiy
{
	public class SecurityPosition : ATaxableItemPosition
	{
	}
}
