using Common_Journal.JournalModels.Insika.Xml.DataModel.general;
using System;

namespace Common_Journal.JournalModels.Insika.Xml.DataModel.report
{
    /// <summary>
    /// beeinhaltet Transaktionen zu den enthaltenen Sold Spendings sowie Vouchers, die für die Satzart 02 erforderlich sind.
    /// </summary>
    public class report : AInsikaNode
    {
        /// <summary>
        /// beschreibt die Journal-Klasse (BiR)
        /// </summary>
        public String lifecycle { get; set; }
        /// <summary>
        /// Der Report-Zähler
        /// </summary>
        public Int64 seqNoReport { get; set; }
        /// <summary>
        ///  Sequenznummer der letzten Transaktion der Lage
        /// </summary>
        public Int64 seqNoTransactionFirst { get; set; }
        /// <summary>
        /// Sequenznummer der letzten Transaktion der Lage
        /// </summary>
        public Int64 seqNoTransactionLast { get; set; }

    }
}
