/*
 * One TIM report: timestamp, life cycle, module id and number, report sequence number and the
 * first and last transaction sequence numbers covered, plus VAT, third-party and delivery-note
 * containers and a signature.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM
{
    public class TimReport
    {
        public string timestamp { get; set; }
        public int tim_life_cycle { get; set; }
        public string tim_tp_id { get; set; }
        public long tim_tp_id_no { get; set; }
        public long tim_seq_no_report { get; set; }
        public long tim_seq_no_transaction_first { get; set; }
        public long tim_seq_no_transaction_last { get; set; }

        public TimVatContainerList tim_container_vats { get; set; }
        public TimContainerThirdParty tim_container_thirdparty { get; set; }
        public TimContainerDeliveryNote tim_container_deliverynote { get; set; }
        public string tim_signature { get; set; }
    }
}
