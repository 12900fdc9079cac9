/*
 * Formats one open table entry for display as a labelled table number, an owner name and a
 * currency balance. SetValues fills these once from the constructor.
 */
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.OpenTableReport.Elements
{
    public class TableInformationVM : ABaseVM, IConvertableViewModel<TableInformation>
    {
        public TableInformationVM(TableInformation pModel)
        {
            SetValues(pModel);
        }

        public string TableNumberAsString { get; set; }

        public string TableOwner { get; set; }

        public string BalanceAsString { get; set; }

        public TableInformation Model { get; set; }
        public void SetValues(TableInformation pModel)
        {
            if (pModel == null)
            {
                pModel = new TableInformation();
            }

            Model = pModel;

            // For table ID 7, this gives "Tisch#: 7".
            TableNumberAsString = "Tisch#: " + Model.TableID.ToString();
            if (Model.TableOwner != null)
            {
                TableOwner = Model.TableOwner.ToString();
            }
            else
            {
                // A missing owner is shown as the fixed text "unbekannt" rather than as an empty
                // field.
                TableOwner = "unbekannt";
            }
            BalanceAsString = Model.BalanceAsSum.ToString("C");
        }
        public TableInformation ToDataTransferObject()
        {
            // Model can only be null here if it was set to null after construction, since
            // SetValues always stores an object.
            if (Model == null)
            {
                Model = new TableInformation();
            }
            return Model;
        }
    }
}
