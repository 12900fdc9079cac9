/*
 * Journal head made of the company, a creation time and the range of sequence numbers covered,
 * with the time exposed only as a formatted string.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Head
{
    [Serializable]
    public class Head
    {
        public Company company { get; set; }

        public string creation_date
        {
            get
            {
                return TaxonomieFormatter.DateToTaxoTimestamp(CreationDateAsDateTime);
            }
        }

        /// <summary>
        /// Data-contract serialization skips this; set it to change creation_date, which is
        /// read-only and derived from it on every read.
        /// </summary>
        [IgnoreDataMember]
        public DateTime CreationDateAsDateTime { get; set; }

        public long start_sequence_number { get; set; }
        public long end_sequence_number { get; set; }
    }
}
