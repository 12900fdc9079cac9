/*
 * Cancel line that also records the number of the cancelled row in CanceledPositionNumber.
 * ToString prefixes Row cancel to the base text, adding no separator.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Receipt;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
	[Serializable]
	public class RowCancelPosition : ACancelPosition
	{
		public int CanceledPositionNumber
		{
			get; set;
		}

		public override string ToString()
		{
			return "Row cancel" + base.ToString();
		}
	}
}
