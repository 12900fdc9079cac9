namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    /// <summary>
    /// Third-party sales totals for the period; no range checks are done in this class.
    /// </summary>
    public class TimContainerThirdParty
    {
        /// <summary>
        ///   decimal, 2 digit - total sales of all third parties in the period
        /// </summary>
        public decimal tim_turnover { get; set; }

        /// <summary>
        ///   1-10.000.000.000 - number of third-party providers
        /// </summary>
        public decimal tim_turnover_counter { get; set; }

        /// <summary>
        ///   decimal, 2 digit - total sales of all third parties in the period after overflow of the counter
        /// </summary>
        public decimal tim_turnover_overflow { get; set; }
    }
}
