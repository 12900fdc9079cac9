/*
 * Base for transaction lines, carrying the business case with its VAT amounts, flags and text;
 * XmlInclude lets an XmlSerializer handle TypeLine and ItemLine through this base type.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;


namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(TypeLine))]
    [System.Xml.Serialization.XmlInclude(typeof(ItemLine))]
    public abstract class ATransactionLine
    {
        
        public SourceCashregister source_cash_register { get; set; }
        public string line_number { 
            get
            {
                return this.LineNumberAsLong.ToString();
            }
            
        }

        [IgnoreDataMember]
        public long LineNumberAsLong { get; set; }
        public Taxonomie.Current.CashStatement.BusinessCase.BusinessCase business_case { get; set; }
        public bool storno { get; set; }

        public bool in_house { get; set; }

        public string external_invoice_number { get; set; }

        public string text { get; set; }

        public override string ToString()
        {
            string ret = line_number + " " + this.business_case + ": " + this.text;
            if (this.storno)
            {
                ret += " storniert";
            }

            if(!in_house)
            {
                ret += " außer haus";
            }

            return ret;

        }
    }
}
