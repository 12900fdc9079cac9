/*
 * Holds the top level of the metadata description: a version, an optional data supplier with name,
 * location and comment, and one Media.
 */
using System;

namespace Common_Journal.JournalModels.Metadata.DataSet
{
    [Serializable]
    public class DataSet
    {
        public string Version { get; set; }
        public DataSupplier DataSupplier { get; set; }
        public Media.Media Media { get; set; }
    }


    [Serializable]
    public class DataSupplier
    {
        public string Name { get; set; }
        public string Location { get; set; }
        public string Comment { get; set; }
    }

}
