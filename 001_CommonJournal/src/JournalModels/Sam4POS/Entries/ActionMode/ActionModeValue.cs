/*
 * Reads the "action" text and the "information" token of an action or programming value.
 * ActionModeInformation accepts a missing token, and ToString prints the action, a newline and
 * then the information.
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.ActionMode
{
	public class ActionModeValue
	{
        public ActionModeValue(JObject value)
        {
               ActionDescription = value.Value<string>("action");
               var informationObj = value.GetValue("information");
               ActionModeInformation = new ActionModeInformation(informationObj);

        }

	    public string ActionDescription { get; set; }

		public ActionModeInformation ActionModeInformation { get; set; }

	    public override string ToString()
	    {
	        var retVal = "";
	        retVal += ActionDescription + " \n";
            if(ActionModeInformation != null)
                retVal += ActionModeInformation;
	        return retVal;
	    }
	}
}
