using Common_Journal.JournalModels.Tables.Cashflow;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    /// <summary>
    /// Basisklasse für die abbildung des Kassenstands werden alle Werte von Wechselgeld,
    /// Unter und Überdeckungen, TRinkgeld, Kreditkarten, Vouchern usw. (sorry der Punkt muss einfach sein..)
    /// für die drei Belegtypen abgebildet.
    /// Man kann also seinen aktuellen Kassenstand ablegen und alle Kassenstände zu jedem Betrag auf Gruppenebene bestimmen.
    /// Im Xml findet sich eine ausgiebige Aufzählung aller möglichen Kassenstände. Die hier implizierten Klassen haben auch schon einen sinnvollen
    /// Satz an CashflowTypen.
    /// Der IndividualPaymentTypeName ist kein Enumhandler damit kann dort beliebiger Text abgelegt werden, der ähnlichkeitsmessung
    /// nach unterschiedlichen CashFLowtypen ist manchmal säuÿerst schwierig. Deshalb kam der CashflowType auch als string unknown daher, die
    /// Einteilung nach der IndividualPaymentTypeName ist keine Wissenschaft mehr.
    /// </summary>
    public abstract class ADrawerStateMeasure : AMeasureWithCounter
    {
        /// <summary>
        /// Free text, so payment types that do not map onto a CashFlowType can still be told apart.
        /// </summary>
        public string IndividualPaymentTypeName { get; set; }
        public CashFlowType CashFlowType { get; set; }


        /// <summary>
        /// Drawer measures carry both the free-text name and the cash flow type from construction
        /// on.
        /// </summary>
        protected ADrawerStateMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType)
            : base(pCounter, pAmount)
        {
            IndividualPaymentTypeName = pIndividualName;
            CashFlowType = pType;
        }

        /// <summary>
        /// Unlike the base classes this omits the type name and the counters, giving for example
        /// "Unknown Lade Total 0".
        /// </summary>
        public override string ToString()
        {
            string retVal = "";
            retVal += CashFlowType + " " + IndividualPaymentTypeName + " " + Value;
            return retVal;
        }
    }
}
