using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report
{
    /// <summary>
    /// Stellt die Tabelle 0c dar.
    /// Jeder AReport kann Measures hinzufügen, diese beinhalten direkt die Finanzwerte und bei Scope alle weiteren 
    /// Kenndaten wie den Zählerstand
    /// Woichtig ist die MeasureID da die Messdaten des X und Z werte sehr ähnlich sind. die ReportMode gibt an
    /// ob es sich um eine Z oder X Measure honelt und die ReportInterval entspricht der Z-Nummer bzw. (Grand X1) == 1
    /// Denn ein Report kann aus mehreren Receipts bestehen.
    /// </summary>
    #region using

    #endregion

    [Serializable]
    public abstract class AReport : AReceipt
    {
        /// <summary>
        /// ReportID is an identifier of its own, separate from the mode and interval that tell an X
        /// report from a Z report.
        /// </summary>
        public long ReportID { get; set; }
        #region properties

        /// <summary>
        /// ReportMode says whether this is a Z or an X report, and IsZInInterval relies on it.
        /// </summary>
        public ReportMode ReportMode { get; set; }
        /// <summary>
        /// For Z reports this is the interval number, so IsZ1Report matches only a Z report whose
        /// interval is 1.
        /// </summary>
        public int ReportInterval { get; set; }

        #endregion

        /// <summary>
        /// Kept out of XML and data-contract serialization, so after a round trip through either it
        /// comes back unset.
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public ReceiptList ContainingReceipts { get; set; }

        #region constructors

        protected AReport()
        {
            // Every report fixes its main receipt type in the base constructor, so subclasses need
            // not set it.
            ReceiptMainType = Common_Journal.JournalModels.General.ReceiptTypeEnum.ReceiptMainType.Report;

        }

        #endregion

        #region ToString

        public override string ToString()
        {
            string retVal = base.ToString();
            retVal += "ReportID: " + ReportID;
            // Output ends with CRLF so that several reports concatenated by ToString read one per
            // line.
            retVal += "  " + GetType().Name + " " + ReportMode + " " + ReportInterval + "\r\n";
            return retVal;
        }

        #endregion

        #region methods

        /// <summary>
        /// True only when the mode is Z and the interval matches, so an X report with the same
        /// interval number never counts.
        /// </summary>
        public bool IsZInInterval(int i)
        {
            return ReportMode == ReportMode.Z && ReportInterval == i;
        }

        public bool IsZ1Report()
        {
            return IsZInInterval(1);
        }

        public string Name { get; set; }

        /// <summary>
        /// Alle Reports schließen ausser den Absolut Z-Report
        /// </summary>
        public bool IsNotClosingReport { get; set; }

        /// <summary>
        /// Prüft, dass der Report überhaupt Verkaufsdaten enhält. Einige Reports enhalten
        /// nämlich neben den Verkaufsmessdaten auch schon einfach den Kassenstatus.
        /// Das muss β von diesen Geräten entsprochen werden.
        /// </summary>
        /// <returns></returns>
        public abstract bool SalesDataExists();

        /// <summary>
        /// Each report type decides which currencies it expects to be counted in the drawer.
        /// </summary>
        public abstract CountableCurrencyList GetExpectedCurrencies();

        #endregion
    }
}
