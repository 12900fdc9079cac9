/*
 * Holds From and To bounds as strings, and Table.GetLinesToSkip parses From as an integer.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    [System.Serializable]
    public class Range
    {
        public string From { get; set; }

        public string To { get; set; }
    }
}
