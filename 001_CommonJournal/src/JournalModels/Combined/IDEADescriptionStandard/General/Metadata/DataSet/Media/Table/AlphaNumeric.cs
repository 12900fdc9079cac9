/*
 * Empty marker object, set on a VariableColumn built with VariableColumnType.AlphaNumeric.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    public class AlphaNumeric
    {
    }
}
