/*
 * Serializable root of dataset metadata, holding a version string, the data supplier and the Media
 * that groups the table descriptions.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet
{
    [Serializable]
    public class DataSet
    {
        public string Version { get; set; }

        public DataSupplier DataSupplier { get; set; }

        public Media.Media Media { get; set; }
    }
}
