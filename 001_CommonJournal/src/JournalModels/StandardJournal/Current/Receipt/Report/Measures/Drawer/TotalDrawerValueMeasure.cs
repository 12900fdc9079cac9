using Common_Journal.JournalModels.Tables.Cashflow;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    /// <summary>
    /// Basisklasse für alle Summenelemente. Die gilt auch für den generic Drawer.
    /// Die Kassenbestand Klasse wird nicht als Summenklasse hervorgehoben, obwohl sie natürlich eine
    /// Summenklasse ist, weil halt ein gewisser Kassenbetrag auch fest ist und nur Prozentelemente
    /// einen Grand Total darstellen.
    /// </summary>
    public class TotalDrawerValueMeasure : ADrawerStateMeasure
    {
        /// <summary>
        /// Only this constructor marks the measure as important; the two-argument one leaves
        /// ImportantMeasure false.
        /// </summary>
        public TotalDrawerValueMeasure()
            :this(0, 0)
        {
            ImportantMeasure = true;
        }

        /// <summary>
        /// The name is fixed to "Lade Total" and the type to Unknown.
        /// </summary>
        public TotalDrawerValueMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount, "Lade Total", CashFlowType.Unknown)
        {
            
        }
    }
}
