/*
 * Holds the description read from the "optionDesc" field. A null token leaves it null, and
 * ToString then returns an empty string.
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.ActionMode
{
	public class ActionModeInformation
	{
	    public ActionModeInformation()
	    {
	    }

        public ActionModeInformation(JToken info)
        {
            if (info == null)
                return;
            
            Description = info.Value<string>("optionDesc");
        }

        public string Description { get; set; }

        public override string ToString()
        {
            var retVal = "";
            retVal += Description;
            return retVal;
        }
    }
}
