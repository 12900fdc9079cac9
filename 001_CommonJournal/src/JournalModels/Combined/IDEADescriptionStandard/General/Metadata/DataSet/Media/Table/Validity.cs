/*
 * Pairs a validity Range of string bounds with a Format string for a table.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    [System.Serializable]
    public class Validity
    {
        public Range Range { get; set; }

        public string Format { get; set; }
    }
}
