using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General;

using ReceiptTypeEnum = Common_Journal.JournalModels.General.ReceiptTypeEnum;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report
{
    /// <summary>
    /// Base class for every report receipt. The constructor sets the main type to Report.
    /// </summary>
    [Serializable]
	//right a receipt that has a report part (or in terms of the core receiptservice: a receipt that has no menu item
    public abstract class AReport : AReceipt
    {

        public long ReportID { get; set; }
        public ReportMode ReportMode { get; set; }
        public int ReportInterval { get; set; }

		/// <summary>
		/// Subclasses report whether any sales figures are present. Several of them throw
		/// NotImplementedException.
		/// </summary>
		public abstract bool SalesDataExists();
        public abstract CountableCurrencyList GetExpectedCurrencies();

        /// <summary>
        /// Old Z-Reports MUST contain the receipt (not the Z-Receipt), that delivered them. Until everything uses the toXML-Serialization, this is done manually in the converter.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public ReceiptList ContainingReceipts { get; set; }

        /// <summary>
        /// This Name is hidden by ArtificialFinancialReport.Name, so which value you get depends on
        /// the static type of the reference.
        /// </summary>
        public string Name { get; set; }
        public bool IsNotClosingReport { get; set; }

        protected AReport()
        {
            this.ReceiptMainType = ReceiptTypeEnum.ReceiptMainType.Report;
        }

        /// <summary>
        /// Appends the ID, the concrete type name, the mode and the interval to the base receipt
        /// text.
        /// </summary>
        public override string ToString()
        {
            string returnString = base.ToString();
            returnString += "ReportID: " + ReportID.ToString();
            returnString += "  "+this.GetType().Name+" " + this.ReportMode.ToString() + " " + ReportInterval.ToString() + "\r\n";
            return returnString;
        }


        /// <summary>
        /// True only for a Z-mode report with exactly the given interval. A Z report with interval
        /// 2 does not match 1.
        /// </summary>
        public bool IsZInInterval(int i)
        {
            return ReportMode == ReportMode.Z && ReportInterval == i;
        }

        public bool IsZ1Report()
        {
            return IsZInInterval(1);
        }
    }
}
