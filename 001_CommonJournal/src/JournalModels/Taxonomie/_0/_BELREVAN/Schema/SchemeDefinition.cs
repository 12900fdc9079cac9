using System;
using System.IO;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Schema
{
    /// <summary>
    /// Schema text is read from a path relative to the program's folder, so the call does not
    /// depend on where the process was started.
    /// </summary>
    public static class SchemeDefinition
    {
        /// <summary>
        /// Lädt den Inhalt der Datei "taxonomie-schema.json" und gibt diese als string zurück
        /// </summary>
        /// <returns></returns>
        public static String Get()
        {
            string tmpResult = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"JournalModels\Taxonomie\0.9 TIM\Schema\taxonomie-schema.json"));
            return tmpResult;
        }
    }
}
