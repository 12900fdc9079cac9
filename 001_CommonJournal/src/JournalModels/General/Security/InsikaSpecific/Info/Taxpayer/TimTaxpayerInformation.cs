/*
 * Extends TaxpayerIdentification with the TIM taxpayer ID and identification number, and prints
 * them for display as "TIMTpID - TIMIdentificationNumber".
 */
using Common_Journal.General;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer
{
    public class TimTaxpayerInformation : TaxpayerIdentification
    {
        public long TIMIdentificationNumber { get; set; }
        public string TIMTpID { get; set; }
        public override string ToString()
        {
            return TIMTpID + " - " + TIMIdentificationNumber;
        }
    }
}
