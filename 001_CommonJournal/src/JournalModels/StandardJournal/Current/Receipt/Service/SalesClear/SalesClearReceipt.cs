/*
 * A service receipt that holds a list of cleared receipts and returns their aggregated taxes with
 * ReverseValues applied. The tax list is built on request from ClearedReceipts and is not stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.GroupingClear.UnknownClearingTypes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.Training;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear
{
    /// <summary>
    /// Ein Beleg, der einen Einzelbeleg an den NAP übergibt, der von einem Report heraufgebucht wurde.
    /// Das bedeutet, dass er nearly identisch mit einem TrainingsReceipt ist.
    /// </summary>

    public class SalesClearReceipt : ServiceReceipt
    {



        public ReceiptList ClearedReceipts { get; set; }

        public TaxrateList GetClearedTaxes()
        {
            // Returned unchanged, as an empty list, when ClearedReceipts is null.
            TaxrateList retVal = new TaxrateList();

            if (this.ClearedReceipts != null)
            {
                // The call's result replaces the empty list. If it returns null, the method
                // returns null, and the null check below skips ReverseValues.
                retVal = this.ClearedReceipts.GetAggregatedTaxesByReceipts(false, false);
                if (retVal != null)
                    retVal.ReverseValues();
            }

            return retVal;
        }
    }
}
