/*
 * Serializable description of a data supplier with a name, a location and a free-text comment,
 * referenced from DataSet.DataSupplier.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet
{
    [Serializable]
    public class DataSupplier
    {
        public string Name { get; set; }

        public string Location { get; set; }

        public string Comment { get; set; }
    }
}
