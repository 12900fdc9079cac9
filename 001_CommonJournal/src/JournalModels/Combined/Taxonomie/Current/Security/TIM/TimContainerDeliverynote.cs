/*
 * Turnover, turnover counter and overflow flag held in a TIM report's delivery-note container.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM
{
    public class TimContainerDeliveryNote
    {
        public decimal tim_turnover { get; set; }
        public decimal tim_turnover_counter { get; set; }
        public bool tim_turnover_overflow { get; set; }
    }
}
