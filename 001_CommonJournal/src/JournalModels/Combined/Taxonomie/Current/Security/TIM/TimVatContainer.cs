/*
 * Turnover figures of a TIM report for one VAT id, gathered in TimVatContainerList.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Security.TIM
{
    public class TimVatContainer
    {
        /// <summary>
        /// DefaultValue only tells serializers and designers the default; it does not set the
        /// property, which starts at zero anyway.
        /// </summary>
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

    public class TimVatContainerList : List<TimVatContainer>
    {
    }
}
