/*
 * Named group with an ID and a list of cooking messages. The list is not created here, so it
 * starts null.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.CookingMessage
{
	public class CookingMessageGroup
	{
		public long ID { get; set; }
		public string Name { get; set; }
		public List<CookingMessage> CookingMessages { get; set; }
	}
}
