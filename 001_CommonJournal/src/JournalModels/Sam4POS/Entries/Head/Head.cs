/*
 * The head of a journal entry, read from the "time", "cleark" and "receiptNumber" fields.
 */
using System;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Head
{
	public class Head
	{
        public Head ()
        {
        }

        public Head(JToken head)
        {
            var time = head.Value<string>("time");

            // DateTime.Parse uses the current culture and throws when the time is missing or
            // unreadable.
            DateTime = DateTime.Parse(time);
            var clerk  = head.Value<JObject>("cleark");
            Clerk = new Clerk(clerk);
            ReceiptNumber = head.Value<long>("receiptNumber");
        }

		public DateTime DateTime { get; set; }

        public Clerk Clerk { get; set; }

        public long ReceiptNumber { get; set; }

		/// <summary>
		/// Cancellation is not read from JSON and stays false unless it is set later.
		/// </summary>
		public bool Cancellation { get; set; }

        public override string ToString()
        {
            string retStr = "";
            retStr += "Date: " + DateTime.ToShortDateString() + " " + DateTime.ToShortTimeString() + "\n";
            retStr += "ReceiptNumber: " + ReceiptNumber + "\n";
            retStr += "Clerk: " + Clerk + "\n";
            return retStr;
        }
    }
}
