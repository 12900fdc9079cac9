/*
 * Turns a list of open table entries into a bindable list of TableInformationVM items plus a total
 * balance string. SetValues builds one item per entry, then sums the items' balances and formats
 * the sum as currency.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.OpenTableReport.Elements
{
    public class TableInformationListVM : ListVM<TableInformationVM>,
        IConvertableViewModel<TableInformationList>
    {
        public TableInformationListVM(TableInformationList pModel)
        {
            SetValues(pModel);
        }

        public string TotalBalanceAsString { get; set; }

        public TableInformationList Model { get; set; }

        public void SetValues(TableInformationList pModel)
        {
            // A null model becomes an empty list, which gives no items and a total of zero.
            if (pModel == null)
            {
                pModel = new TableInformationList();
            }

            Model = pModel;

            foreach (TableInformation tableInformation in Model)
            {
                TableInformationVM tableInformationVM = new TableInformationVM(tableInformation);
                Add(tableInformationVM);
            }

            var totalBalance = GetTotalBalance();
            TotalBalanceAsString = totalBalance.ToString("C");
        }

        private decimal GetTotalBalance()
        {
            decimal totalBalanceValue = new decimal();

            // Sums over Items, so entries added before this call are counted too. For balances of
            // 10.00 and 2.50, the total is 12.50.
            foreach (TableInformationVM tab in Items)
            {
                // tab.Model is never null here, because TableInformationVM substitutes an empty
                // entry for a null one.
                totalBalanceValue += tab.Model.BalanceAsSum;
            }

            return totalBalanceValue;
        }

        public TableInformationList ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TableInformationList();
            }

            return Model;
        }
    }
}
