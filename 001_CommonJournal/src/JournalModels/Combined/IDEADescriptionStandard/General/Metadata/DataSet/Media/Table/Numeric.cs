/*
 * Marker for a numeric column that carries its Accuracy, taken from the VariableColumn
 * constructor's accuracy argument and 0 by default.
 */
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata.DataSet.Media.Table
{
    public class Numeric
    {
        public Numeric()
        {

        }

        public Numeric(int pAccurency)
        {
            Accuracy = pAccurency;
        }

        public int Accuracy { get; set; }

    }
}
