namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Totals
{
    /// <summary>
    /// This class is a DTO for all the sums of a receipt. Its primary use right now is
    /// to return sums of receipts for the KPI-RevenueDetails.
    /// </summary>
    public class TotalSumsDTO
    {
        public decimal Total { get; set; }

        /// <summary>
        /// Only the total is printed; the format follows the current culture of decimal.ToString.
        /// </summary>
        public override string ToString()
        {
            string retVal = "";
            retVal += "TOTAL      " + Total.ToString();
            return retVal;
        }
    }
}
