using System.IO;

namespace Common_Journal.JournalModels.Taxonomie.Current.Schema
{
    /// <summary>
    /// Loads the JSON schema of the taxonomy.
    /// </summary>
    public static class SchemeDefinition
    {
        public static string Get()
        {
            // The relative path resolves against the process working directory, and a missing file
            // throws.
            var returnVal = File.ReadAllText(@"JournalModels\Taxonomie\Current\Schema\taxonomie-schema.json");
            return returnVal;
        }
    }
}
