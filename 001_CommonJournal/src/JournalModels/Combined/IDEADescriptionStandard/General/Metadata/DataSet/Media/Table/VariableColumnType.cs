namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    /// <summary>
    /// Extension Table type: indicates if content has alphanumeric characters (see numberhandling)
    /// </summary>
    public enum VariableColumnType
    {
        /// <summary>
        /// Only numeric based values.
        /// </summary>
        Numeric,

        /// <summary>
        /// Text based values.
        /// </summary>
        AlphaNumeric
    }
}
