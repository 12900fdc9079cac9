using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition
{
    /// <summary>
    /// One VAT rate; id is what transactions and totals refer to, and percentage is looked up from
    /// it.
    /// </summary>
    [Serializable]
    public class VatDefinition
    {
        /// <summary>
        ///   unique ID (integer expected)
        /// </summary>
        public int id { get; set; }

        /// <summary>
        ///   Tax rat in percent
        /// </summary>
        public decimal percentage { get; set; }

        /// <summary>
        ///   Description of the tax rat
        /// </summary>
        public string description { get; set; }

        public override string ToString()
        {
            // The line break keeps the description on its own line when the list text is joined.
            return "ID " + this.id + " " + this.percentage + "% \n" + this.description;
        }
    }
}
