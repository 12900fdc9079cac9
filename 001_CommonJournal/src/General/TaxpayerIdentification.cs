/*
 * Adds two tax identifiers to the company fields; the inherited ToString does not print them.
 */
namespace Common_Journal.General
{
    public class TaxpayerIdentification: CompanyInformation
    {
        public string TaxPayerIdentification { get; set; } //Steuer-Nr.
        public string TaxPayerIdentificationNumber { get; set; } //USt-IdNr.
    }
}
