/*
 * Abstract base for offer lines, adding nothing to ATaxableItemPosition beyond a shared type.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
	[Serializable]
	public abstract class AOffertPosition : ATaxableItemPosition
	{
		// nothing special
	}
}
