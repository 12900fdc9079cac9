using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu
{
    /// <summary>
    /// Urgent Plu contains information about an urgent plu
    /// </summary>
    public class UrgentPluDTO
    {
        /// <summary>
        /// The plu ID eins to seven digits
        /// </summary>
        public long PluID { get; set; }
        /// <summary>
        /// Name of the plu can be null
        /// </summary>
        public string PluName { get; set; } 
        /// <summary>
        /// Element for the german Preisebenen
        /// </summary>
        public List<PriceLevel> Level { get; set; }
        /// <summary>
        /// Count of sold plus
        /// </summary>
        public double Count { get; set; }
        /// <summary>
        /// Sum sold amount with this plu
        /// </summary>
        public double Amount { get; set; }

        
    }
}
