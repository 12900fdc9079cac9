namespace Common_Journal.JournalModels.IDEADesctiptionStandard.General
{
    /// <summary>
    /// Base class for all rows. A row is a document in the csv-file
    /// </summary>
    public abstract class AIDEADescriptionRow
    {
        /// <summary>
        /// Rows carry no shared state; each subclass's public properties are its columns.
        /// </summary>
        protected AIDEADescriptionRow()
        {
        }
    }
}
