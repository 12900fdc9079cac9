using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.CustomFields
{
    /// <summary>
    /// Definition der benutzerdefinierten Felder (Labels)
    /// </summary>
    public class CustomFieldDefinitions : Dictionary<string, string>
    {
        public CustomFieldDefinitions()
        {
        }

    }
}
