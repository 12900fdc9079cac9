using System;
using System.IO;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Schema
{
    public static class SchemeDefinition
    {
        /// <summary>
        /// Provides a basic code-raw taxonomy format
        /// </summary>
        /// <returns></returns>
        public static string Get()
        {
            // The path is resolved against the program's folder, not the current working directory.
            // Reading throws if the file is not there.
            string lFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JournalModels\Taxonomie\Current\Schema\taxonomie-schema.json");
            return File.ReadAllText(lFileName);


        }
    }
}
