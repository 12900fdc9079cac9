/*
 * Cancel line whose ToString puts ReceiptCancel in front of the base text, which already ends in
 * Cancel.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Receipt;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
	[Serializable]
	public class RegistrationReceiptCancelPosition : ACancelPosition
	{
		public override string ToString()
		{
			return "ReceiptCancel" + base.ToString();
		}
	}
}
