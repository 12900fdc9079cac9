/*
 * Base for transaction lines (TypeLine and ItemLine), carrying the business case, per-VAT amounts
 * and flags for cancellation and in-house sale; XmlInclude lets XmlSerializer handle both
 * subclasses through this type.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
	[Serializable]
	[XmlInclude(typeof(TypeLine))]
	[XmlInclude(typeof(ItemLine))]
	public abstract class ATransactionLine
	{
		/// <summary>
		/// Lines count as in-house unless a caller clears in_house.
		/// </summary>
		protected ATransactionLine()
		{
			in_house = true;
		}

		public SourceCashregister source_cash_register { get; set; }
		public BusinessCase business_case { get; set; }
		public bool storno { get; set; }
		public bool in_house { get; set; }
		public string external_invoice_number { get; set; }
		public string text { get; set; }
        /// <summary>
        /// Read-only text of LineNumberAsLong, so the number is changed only through
        /// LineNumberAsLong.
        /// </summary>
        public string line_number { get { return LineNumberAsLong.ToString(); } }

        [IgnoreDataMember]
        public long LineNumberAsLong { get; set; }

		public AmountsPerVatID amounts_per_vat_id { get; set; }
        
        public override string ToString()
        {
            string lLineString = line_number + " " + business_case + ": " + text;

            if(storno)
            {
                lLineString += " storniert";
            }

            if(!in_house)
            {
                lLineString += " außer haus";
            }

            return lLineString;
        }
    }
}
