/*
 * Dictionary from string keys to string values, with no added behavior.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.General.CustomFields
{
	public class CustomFieldDefinitions :Dictionary<string,string>
	{

	}
}
