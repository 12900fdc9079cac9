/*
 * One VAT container of a TIM report, with id, turnover, negative turnover, rate, overflow and a
 * VAT-changed value, all stored as long.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimVatContainer
    {
        public long id { get; set; }
        public long tim_turnover { get; set; }
        public long tim_turnover_negative { get; set; }
        public long tim_rate { get; set; }
        public long tim_overflow { get; set; }
        public long tim_vat_changed { get; set; }
    }
}
