/*
 * Serializable pair of an ID and a message text; CookingMessageList compares these by ID only.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
	[Serializable]
	public class CookingMessage
	{
		public long ID { get; set; }

		public string Message { get; set; }
	}
}
