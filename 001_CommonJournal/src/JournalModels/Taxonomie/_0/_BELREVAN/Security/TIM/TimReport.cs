using System;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.DeliveryNote;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.ThirdParty;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    /// <summary>
    /// Period report of the security device; date and time are free text here, so their format must
    /// be produced by the caller.
    /// </summary>
    public class TimReport
    {
        /// <summary>
        ///   Output of the life_cycle field will be done in version 1.0 only one state
        /// </summary>
        public int life_cycle { get; set; }

        /// <summary>
        ///   1-1000000000 - day Invoice number
        /// </summary>
        public Int64 tim_seq_no_report { get; set; }

        /// <summary>
        ///   Current service under the stipulated time period - for referencing reports
        /// </summary>
        public Int64 tim_seq_no_transaction_first { get; set; }

        /// <summary>
        ///   Last service under the stipulated time period - is used for Sum TimTot for the generation
        ///   of the Hash and signature Total Transactions.
        /// </summary>
        public Int64 tim_seq_no_transaction_last { get; set; }

        /// <summary>
        ///   VAT detailing
        /// </summary>
        public TimVatContainerList tim_container_vats { get; set; }

        /// <summary>
        ///   Sales by third-party providers
        /// </summary>
        public ThirdPartyContainer tim_container_thirdparty { get; set; }

        /// <summary>
        ///   Sales by shop with quantity and delivery indicator
        /// </summary>
        public DeliveryNote tim_container_deliverynote { get; set; }

        /// <summary>
        ///   Base 64 x 12 (max. 16 digits, 64 bits)
        /// </summary>
        public string tim_signatur { get; set; }

        /// <summary>
        ///   Format JJJJ - MM - (maximum 10 digits)
        ///   ISO 8601
        ///   CharacterSequenceYear (4 digits) "-" CharacterSequenceMonth (2 digit) "-" CharacterSequenceDay (2 digit)
        /// </summary>
        public string date { get; set; }

        /// <summary>
        ///   Format HH - MM - SS (maximum 8 digits)
        ///   ISO 24:00:00 no allowed
        /// </summary>
        public string time { get; set; }
    }
}
