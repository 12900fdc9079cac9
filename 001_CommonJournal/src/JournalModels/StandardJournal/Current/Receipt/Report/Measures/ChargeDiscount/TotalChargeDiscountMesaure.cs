using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount
{
    /// <summary>
    /// Basisobjekt für alle Rabatte und Aufschläge die nicht Pluzugeordnet sind und somit keine Variante von einem Prosten
    /// Element darstellen.
    /// </summary>
    public class TotalChargeDiscountMesaure : ChargeDiscountMeasure
    {
        /// <summary>
        /// FunctionID is always 0 for these measures.
        /// </summary>
        public TotalChargeDiscountMesaure(int pCount, decimal pAmount) : base(pCount, pAmount, 0)
        {
            
        }


        /// <summary>
        /// Counts and amount start at 0.
        /// </summary>
        public TotalChargeDiscountMesaure() : base(0, 0, 0)
        {
            
        }
    }
}
