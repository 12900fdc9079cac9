/*
 * Header of a cash point closing, holding the company, the closing's sequence number range and its
 * creation time. The creation time is set as a DateTime, which data-contract serialization skips.
 * It is written out as text through TaxonomieDateFormatter, on each read of the setter-less
 * creation_date.
 */
using System;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head
{
    [Serializable]
    public class Head
    {
        #region Properties

        public Company company { get; set; }

        /// <summary>
        /// Creation date of the cash_point_closing object.
        /// </summary>
        public String creation_date
        {
            get { return TaxonomieDateFormatter.DateToString(this.CreationDateAsDateTime); }
        }

        /// <summary>
        /// Creation date of the cash_point_closing object.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public DateTime CreationDateAsDateTime { get; set; }

        public Int64 start_sequence_number { get; set; }
        public Int64 end_sequence_number { get; set; }

        #endregion Properties
    }
}
