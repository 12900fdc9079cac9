namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate
{
    /// <summary>
    /// BAsis für Steuersatzmessdaten, Die ID bezieht sioch auf eine im Templatebereich festgelegten Steuerzeile 
    /// in den BON Mewasudes und die Rate ist der Satz, kein Literal aber net Dezimalwerte z.B. 0,2 für 20%.
    /// </summary>
    public abstract class ASingleTaxrateMeasure : ATaxMeasure
    {
        /// <summary>
        /// Refers to the tax row defined in the template.
        /// </summary>
        public int TaxID { get; set; }
        /// <summary>
        /// The rate is a decimal fraction, for example 0.2 for 20%.
        /// </summary>
        public decimal Rate { get; set; }

        protected ASingleTaxrateMeasure(int pCounter, decimal pAmount, int pTaxID, decimal pRate)
            : base(pCounter, pAmount)
        {
            TaxID = pTaxID;
            Rate = pRate;
        }

        
    }
}
