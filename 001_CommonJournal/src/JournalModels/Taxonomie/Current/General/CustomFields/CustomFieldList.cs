/*
 * Dictionary from string keys to object values, with no added behavior.
 */
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.General.CustomFields
{
	public class CustomFieldList: Dictionary<string,object>
	{

	}
}
