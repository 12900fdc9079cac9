using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Security.TIM
{
    /// <summary>
    /// Per-VAT-id totals; all values are Int64, so fractional amounts cannot be stored in this
    /// type.
    /// </summary>
    public class TimVatContainer
    {
        /// <summary>
        ///   Unique ID assigned by actual VAT ID (eg 01, 02 ...)
        /// </summary>
        public Int64 id { get; set; }

        /// <summary>
        ///   Total sales of VAT ID in the period
        /// </summary>
        public Int64 tim_turnover { get; set; }

        /// <summary>
        ///   1-10.000.000.000 - Number of Reverse due to VAT ID in the period
        /// </summary>
        public Int64 tim_turnover_negative { get; set; }

        /// <summary>
        ///   Effective value added tax rate applied at the conversion to VAT ID
        /// </summary>
        public Int64 tim_rate { get; set; }

        /// <summary>
        ///   1-10.000.000.000 - VAT ID assigned within sales period overflowed
        /// </summary>
        public Int64 tim_overflow { get; set; }

        /// <summary>
        ///   Change value
        /// </summary>
        public Int64 tim_vat_changed { get; set; }
    }
}
