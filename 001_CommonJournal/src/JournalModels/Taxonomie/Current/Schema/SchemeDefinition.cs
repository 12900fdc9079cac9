using System;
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
            // The path resolves against the program's folder, not the process working directory,
            // and a missing file throws.
            var returnVal = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JournalModels\Taxonomie\Current\Schema\taxonomie-schema.json"));
            return returnVal;
        }
    }
}
