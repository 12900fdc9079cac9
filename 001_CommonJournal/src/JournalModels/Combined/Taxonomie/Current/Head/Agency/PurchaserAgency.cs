using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Agency
{
    /// <summary>
    /// Liste von "Vertriebsstellen"/"Franchise-Nehmer"
    /// </summary>
    public class PurchaserAgencies : List<PurchaserAgency>
    {
        /// <summary>
        /// Starts empty; nothing here stops two entries from sharing the same id.
        /// </summary>
        public PurchaserAgencies()
        {
        }
    }

    /// <summary>
    /// Vertriebsstelle/Franchise-Nehmer
    /// </summary>
    public class PurchaserAgency
    {
        /// <summary>
        /// Referenced by BusinessCase.purchaser_agency_id.
        /// </summary>
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Not created here, so it stays null unless it is set.
        /// </summary>
        public Adress address { get; set; }

        /// <summary>
        /// Steuer Nummer, falls es keine Standard-Vertriebsstelle ist (deren Daten kommen aus Company)
        /// </summary>
        public string tax_number { get; set; }

        /// <summary>
        /// VAT-ID, falls es keine Standard-Vertriebsstelle ist (deren Daten kommen aus Company)
        /// </summary>
        public string vat_id_number { get; set; }
    }
}
