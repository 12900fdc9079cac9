using System;
using System.ComponentModel;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition
{
    /// <summary>
    /// One tax rate with its id, percentage and description.
    /// </summary>
    [Serializable]
    public class VatDefinition
    {
        /// <summary>
        /// Default foreign key for this Tax-Rate, wich is set on the cashRegisterHead.
        /// </summary>
        [DefaultValue(0)]
        public int id { get; set; }

        /// <summary>
        /// Tax percentage, equal to press-tax-id. This should be described with standarized country-tax-codes.
        /// </summary>
        [DefaultValue(0)]
        public decimal percentage { get; set; }

        /// <summary>
        /// Holds the description of this tax-rate. This string member may be used to describe Distilled spirits, luxury,
        /// 0-tax or lend, income or maybe aggregate-tax containing consumption-pack, value-added-taxes and more.
        /// </summary>
        [DefaultValue("")]
        public string description { get; set; }

        public override string ToString()
        {
            // For example id 1 at 19 gives "ID 1 19% " followed by a line break and the
            // description.
            return "ID " + id.ToString() + " " + percentage.ToString() + "% \n" + description;
        }

        public VatDefinition()
        {
        }
    }
}
