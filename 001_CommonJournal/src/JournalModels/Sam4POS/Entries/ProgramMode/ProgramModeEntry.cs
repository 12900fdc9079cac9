/*
 * A programming entry built like ActionModeEntry, with the value taken from the "value" object and
 * the type set to Programming.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.ActionMode;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.ProgramMode
{
	public class ProgramModeEntry : ASam4POSJournalEntry
	{
        public ProgramModeEntry(JObject asActionMode) : base(asActionMode, Sam4POSEntryType.Programming)
		{
		    var valueObj = asActionMode.Value<JObject>("value");
		    ActionModeValue = new ActionModeValue(valueObj);
        }


        public ActionModeValue ActionModeValue { get; set; }

        public override string ToString()
        {
            if (ActionModeValue != null)
            {
                return ActionModeValue.ToString();
            }
            return base.ToString();
        }
    }
}
