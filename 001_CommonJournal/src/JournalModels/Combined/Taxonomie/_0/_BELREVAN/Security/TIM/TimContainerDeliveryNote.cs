/*
 * Holds three decimal figures for a delivery-note container: turnover, turnover counter and
 * overflow.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Security.TIM
{
    public class TimContainerDeliveryNote
    {
        public decimal tim_turnover { get; set; }
        public decimal tim_turnover_counter { get; set; }
        public decimal tim_turnover_overflow { get; set; }
    }
}
