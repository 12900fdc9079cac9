/*
 * Groups a taxpayer's name, VAT ID, tax ID and address, with "not set" placeholders and a default
 * address.
 */
namespace Common_Journal.General.TaxpayerInfo
{
    public class TaxpayerInfo
    {
        public TaxpayerInfo()
        {
            Name = "not set";
            VatID = "not set";
            TaxpayerID = "not set";
            Adress = new Adress();
        }

        public string Name { get; set; }
        public Adress Adress { get; set; }
        public string VatID { get; set; }
        public string TaxpayerID { get; set; }

        public override string ToString()
        {
            // TaxpayerID is not printed, and the address follows on its own line.
            return "Name: " + Name+" VATID: " + VatID + "\n" + Adress;
        }
    }
}
