namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    /// <summary>
    /// Delivery-note totals for the period; all values are plain decimals with no rounding applied
    /// here.
    /// </summary>
    public class TimContainerDeliveryNote
    {
        /// <summary>
        ///   decimal, 2 digit - total revenue of delivery notes in the period
        /// </summary>
        public decimal tim_turnover { get; set; }

        /// <summary>
        ///   1-10.000.000.000 - number of daily bills
        /// </summary>
        public decimal tim_turnover_counter { get; set; }

        /// <summary>
        ///   decimal, 2 digit - total revenue of delivery notes in the period after overflow of the counter
        /// </summary>
        public decimal tim_turnover_overflow { get; set; }
    }
}
