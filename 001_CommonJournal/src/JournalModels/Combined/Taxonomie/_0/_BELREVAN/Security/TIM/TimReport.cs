/*
 * Holds one TIM report: the life cycle, the report sequence number and the first and last
 * transaction sequence numbers it covers. It also holds VAT, third-party and delivery-note
 * containers, a signature, and date and time as plain strings. The empty constructor leaves every
 * reference null and every number 0.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Converter;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimReport
    {
        public int life_cycle { get; set; }

        public long tim_seq_no_report { get; set; }
        public long tim_seq_no_transaction_first { get; set; }
        public long tim_seq_no_transaction_last { get; set; }
        public TimVatContainerList tim_container_vats { get; set; }
        public ThirdPartyContainer tim_container_thirdparty { get; set; }
        public DeliveryNote tim_container_deliverynote { get; set; }
        public string tim_signatur { get; set; }
        public string date { get; set; }
        public string time { get; set; }

        public TimReport()
        {
        }
    }
}
