/*
 * An action entry whose "value" object is parsed into an ActionModeValue. The parameterless
 * constructor builds an empty entry with no head or value.
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.ActionMode
{
    public class ActionModeEntry : ASam4POSJournalEntry
    {
        public ActionModeEntry() : base(null, Sam4POSEntryType.Action)
        {
        }

        public ActionModeEntry(JObject bla) : base(bla, Sam4POSEntryType.Action)
        {
            var valueObj = bla.Value<JObject>("value");
            ActionModeValue = new ActionModeValue(valueObj);
        }


        public ActionModeValue ActionModeValue { get; set; }


        public override string ToString()
        {
            // Without a parsed value, the text comes from the base class, which returns "NoData".
            if (ActionModeValue != null)
            {
                return ActionModeValue.ToString();
            }

            return base.ToString();
        }
    }
}
