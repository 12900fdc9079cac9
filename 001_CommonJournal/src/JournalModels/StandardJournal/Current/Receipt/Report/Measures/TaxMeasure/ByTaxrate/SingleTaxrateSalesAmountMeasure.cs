namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    /// <summary>
    /// Stellt die Steuermessdaten auf Netto- oder Bruttobasis dar, je nachdem was der Steuerfeldtext
    /// im Registrierkassenreport angibt.
    /// </summary>
    public class SingleTaxrateSalesAmountMeasure : ASingleTaxrateSalesMeasure
    {
        /// <summary>
        /// Whether the amount is net or gross follows the tax field text of the report.
        /// </summary>
        public SingleTaxrateSalesAmountMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount, pTaxID, pRate)
        {
        }

        /// <summary>
        /// TaxID and Rate are 0 until they are set.
        /// </summary>
        public SingleTaxrateSalesAmountMeasure()
            : base(0, 0, 0, 0)
        {
        }
    }
}
