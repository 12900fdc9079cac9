/*
 * Plain data holders for module and report entries in the security block. A TimReport refers to a
 * list of per-VAT containers and to third-party and delivery-note containers, all null until
 * assigned. Turnover values sit next to overflow flags, and nothing here sets those flags or
 * checks them against the amounts.
 */
using System.ComponentModel;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;

namespace Common_Journal.JournalModels.Taxonomie.Current.Security.TIM
{
    /// <summary>
    /// Turnover, counter and overflow flag, with no behavior or defaults.
    /// </summary>
    public class TimContainerDeliveryNote
    {
        public decimal tim_turnover { get; set; } 


        public decimal tim_turnover_counter { get; set; } 


        public bool tim_turnover_overflow { get; set; } 
    }

    /// <summary>
    /// Same shape as TimContainerDeliveryNote, but a separate type.
    /// </summary>
    public class TimContainerThirdParty
    {
        public decimal tim_turnover { get; set; } 

        public decimal tim_turnover_counter { get; set; } 


        public bool tim_turnover_overflow { get; set; } 
    }

    /// <summary>
    /// Module identity: version, id string and number, profile and certificate text, all unchecked.
    /// </summary>
    public class TimModule
    {
        public string tim_version { get; set; } 


        public string tim_tp_id { get; set; } 


        public long tim_tp_id_no { get; set; } 
        public int item_profile { get; set; } 
        public string certificate { get; set; } 
    }

    /// <summary>
    /// The timestamp is kept as a plain string and is not validated here. The first and last
    /// transaction sequence numbers are independent fields, and no code enforces their order.
    /// </summary>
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

    /// <summary>
    /// DefaultValue(0) only tells serializers and tools that read it that zero is the default. It
    /// does not set the value.
    /// </summary>
    public class TimVatContainer
    {
        [DefaultValue(0)]
        public long id { get; set; }
        [DefaultValue(0)]
        public decimal tim_turnover { get; set; }
        [DefaultValue(0)]
        public decimal tim_turnover_negative { get; set; }
        [DefaultValue(0)]
        public decimal tim_turnover_vat_rate { get; set; }
        [DefaultValue(0)]
        public decimal tim_turnover_vat { get; set; }
        public bool tim_turnover_overflow { get; set; }

        public bool tim_turnover_vat_changed { get; set; }
    }

    /// <summary>
    /// List type for per-VAT containers with no added behavior.
    /// </summary>
    public class TimVatContainerList : System.Collections.Generic.List<TimVatContainer>
    {
    }
}
