/*
 * Base for transaction lines, holding the fields every line shares: source register, business
 * case, flags, invoice number, text, line number and per-VAT amounts. XmlInclude names ItemLine
 * and TypeLine so XmlSerializer accepts them where the base type is declared.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.SimpleSerializer.Attributes;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [XmlInclude(typeof(ItemLine))]
    [XmlInclude(typeof(TypeLine))]
    [Serializable]
    public abstract class ATransactionLine
    {
        /// <summary>
        /// Lines default to in-house; storno stays false.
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

        public string line_number
        {
            get { return LineNumberAsLong.ToString(); }
        }

        [IgnoreDataMember]
        public long LineNumberAsLong { get; set; }

        public AmountsPerVatID amounts_per_vat_id { get; set; }

        #region Methods

        public override string ToString()
        {
            string retVal = line_number + " " + (business_case!=null?business_case.ToString():"") + ": " + text;

            if (storno)
            {
                retVal += " storniert";
            }

            if (!in_house)
            {
                retVal += " außer haus";
            }

            return retVal;
        }

        #endregion
    }

}
