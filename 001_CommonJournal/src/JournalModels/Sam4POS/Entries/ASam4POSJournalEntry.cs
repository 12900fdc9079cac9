/*
 * Base for journal entries parsed from a JSON object. It keeps the raw JSON text, reads the "head"
 * object into Head and records the entry type. For a null object all of these stay at their
 * defaults, including Type.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.Head;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries
{
	public abstract class ASam4POSJournalEntry
	{
	    public string PlainData { get; set; }

	    protected ASam4POSJournalEntry(JObject pJObject, Sam4POSEntryType pType)
	    {
	        if (pJObject == null)
	            return;

            PlainData = pJObject.ToString();

	        Head = new Head.Head(pJObject.GetValue("head"));
            Type = pType;
	    }

		public Head.Head Head { get; set; }

		public string HashChain { get; set; }

        public Sam4POSEntryType Type { get; set; }

        public override string ToString()
        {
            // Subclasses fall back to this "NoData" text when they have nothing to show.
            return "NoData";
        }
    }
}
