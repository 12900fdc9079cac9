/*
 * Holds the turnover booked at one VAT rate, split into positive and negative amounts, plus
 * overflow and rate-change flags. VatContainerList copies, sums and negates these records through
 * the copy constructor, AddValues and ReverseValues.
 */
namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Container.VatContainer
{
    public class VATContainer
    {
        public VATContainer(VATContainer vat)
        {
            this.id = vat.id;
            this.tim_overflow = vat.tim_overflow;
            this.tim_turnover = vat.tim_turnover;
            this.tim_turnover_negative = vat.tim_turnover_negative;
            this.tim_vat_changed = vat.tim_vat_changed;
            this.tim_rate = vat.tim_rate;
        }

        public VATContainer()
        {
           
        }

        public long id { get; set; }
        public decimal tim_turnover { get; set; }
        public decimal tim_turnover_negative { get; set; }

        public decimal tim_rate { get; set; }
        public decimal tim_vat { get; set; }
        public bool tim_overflow { get; set; }
        public bool tim_vat_changed { get; set; }

        /// <summary>
        /// Builds a one-line summary. Id 3 at rate 7 starts as "3 (7%): ", followed by both
        /// turnovers in the current culture's currency format. OVERFLOW and VATCHANGED are appended
        /// when their flags are set.
        /// </summary>
        public override string ToString()
        {
            var output = "";
            output = output + this.id.ToString() + " (" + this.tim_rate.ToString() + "%): ";
            output = output + "(+)" + this.tim_turnover.ToString("C");
            output = output + "(-)" + this.tim_turnover_negative.ToString("C");
            if (this.tim_overflow == true)
                output += (" OVERFLOW");
            if (this.tim_vat_changed == true)
                output += (" VATCHANGED");

            return output;
        }

        /// <summary>
        /// Negates only the two turnover amounts and leaves id, rate and flags as they are, so
        /// calling it twice restores the original values.
        /// </summary>
        public void ReverseValues()
        {
            this.tim_turnover *= -1;
            this.tim_turnover_negative *= -1;
        }

        /// <summary>
        /// Adds the other container's turnovers field by field without checking that the rates
        /// match. VatContainerList.AddValues pairs containers by rate before calling this.
        /// </summary>
        public void AddValues(VATContainer cont)
        {
            this.tim_turnover += cont.tim_turnover;
            this.tim_turnover_negative += cont.tim_turnover_negative;
        }
    }
}
