using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    /// <summary>
    /// The XmlInclude attributes let the XML serializer write and read both line subtypes through
    /// this base type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ItemLine))]   
    [XmlInclude(typeof(TypeLine))]

    public abstract class ATransactionLine
    {
        /// <summary>
        /// Providing additional source-info of the receipt, if a slave, or many slave
        /// cash registers report into a master register, that finally flushes them into
        /// the tse.
        /// </summary>
        public SourceCashregister source_cash_register { get; set; }

        /// <summary>
        /// Source for the line's VAT amounts in the line sum, and for the business-case checks.
        /// </summary>
        public BusinessCase business_case { get; set; }

        /// <summary>
        /// Determines, wether the software-manufacturer specifies a change of sales 
        /// by revertions, cancelling previous sales like discounts or storni on this line.
        /// </summary>
        public bool storno { get; set; }

        /// <summary>
        /// Determines, wether the software-manufacturer specifies a change of sales 
        /// like external or internal removals, withdrawals of the stock for home comsumption.
        /// </summary>
        public bool in_house { get; set; }

        /// <summary>
        /// Some Software may create attatchments for businesses to make a bundle bill,
        /// collecting all daily bills. This field tells, in wich bundle this
        /// receipt was associated with.
        /// </summary>
        public string external_invoice_number { get; set; }

        #region number and text

        /// <summary>
        /// This is the line-number of the transaction.
        /// </summary>
        public string line_number
        {
            // Read-only text form of LineNumberAsLong. It is written out, while the long value is
            // excluded from data contracts.
            get
            {
                return LineNumberAsLong.ToString();
            }
        }

        /// <summary>
        /// Sets the line-number in the transaction.
        /// </summary>
        [IgnoreDataMember]
        public long LineNumberAsLong { get; set; }

        public string text { get; set; }

        #endregion

        public override string ToString()
        {
            string lRet = line_number + " " + business_case?.ToString() + ": " + text;
            if (storno)
            {
                lRet += " storniert";
            }
            // The label is added when in_house is false.
            if (!in_house)
            {
                lRet += " außer haus";
            }
            return lRet;
        }
    }
}
