using System;
using System.IO;
using Common_Journal.SimpleSerializer.Validator;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Schema
{
    public static class SchemeDefinition
    {
        /// <summary>
        /// Reads the schema from a path relative to the program's folder. A missing file throws.
        /// </summary>
        public static string Get()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JournalModels\Taxonomie\0.9 TIM\Schema\taxonomie-schema.json"));
        }

    }
}
