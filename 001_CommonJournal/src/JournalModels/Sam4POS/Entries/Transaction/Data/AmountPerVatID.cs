/*
 * Holds one VAT rate's amounts read from a JSON token: the amounts exclusive and inclusive of VAT,
 * the VAT itself and the rate id. ToString prints the id first, then the three amounts with their
 * labels.
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data
{
    public class AmountPerVatID
    {
        public AmountPerVatID(JToken token)
        {
            ExclusiveVat = token.Value<decimal>("exclVat");
            InclusiveVat = token.Value<decimal>("inclVat");
            Vat = token.Value<decimal>("vat");
            VatID = token.Value<long>("id");
        }

        public decimal ExclusiveVat { get; set; }
        public decimal InclusiveVat { get; set; }
        public decimal Vat { get; set; }
        public long VatID { get; set; }

        public override string ToString()
        {
           var res = "" +
                VatID+
                " Brutto: " + ExclusiveVat
                           + " Netto: " + InclusiveVat
                           + " Steuer: " + Vat;
           return res;
        }
    }
}
