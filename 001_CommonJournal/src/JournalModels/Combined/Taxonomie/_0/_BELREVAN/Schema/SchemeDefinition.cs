using System.IO;
using Common_Journal.SimpleSerializer.Validator;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Schema
{
    public static class SchemeDefinition
    {
        /// <summary>
        /// Reads the schema from a path relative to the current working directory. A missing file
        /// throws.
        /// </summary>
        public static string Get()
        {
            return File.ReadAllText(@"JournalModels\Taxonomie\0.9 TIM\Schema\taxonomie-schema.json");
        }

    }
}
