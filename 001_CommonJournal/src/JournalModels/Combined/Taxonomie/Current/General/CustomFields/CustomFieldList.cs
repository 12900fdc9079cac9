using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.CustomFields
{
    /// <summary>
    /// Liste von Benutzerdefinierten Feldern.
    /// Im Format "key":"value"     "T16":32  "T17":"18. Oktober"
    /// </summary>
    public class CustomFieldList : Dictionary<string, object>
    {
        public CustomFieldList()
        {
        }
    }
}
