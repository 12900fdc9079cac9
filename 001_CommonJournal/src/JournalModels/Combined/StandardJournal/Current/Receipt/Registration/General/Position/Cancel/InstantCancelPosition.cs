/*
 * Concrete cancel line with nothing of its own: it uses ACancelPosition's cancelled list, tax
 * rebuild and ToString unchanged.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Receipt;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
	[Serializable]
	public class InstantCancelPosition : ACancelPosition
	{
	}
}
