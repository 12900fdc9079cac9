/*
 * Journal head. creation_date is computed on each read from CreationDateAsDateTime through
 * TaxonomieFormatter, and the DateTime itself is excluded from data-contract serialization. An
 * unset date renders as year 0001.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;

namespace Common_Journal.JournalModels.Taxonomie.Current.Head
{
    [Serializable]
    public class Head
    {
        public Company company { get; set; }

        public string creation_date { get { return TaxonomieFormatter.DateToTaxoTimestamp(CreationDateAsDateTime);} }

        [IgnoreDataMember]
        public  DateTime CreationDateAsDateTime { get; set; }

        public long start_sequence_number { get; set; }
        public long end_sequence_number { get; set; }


    }
}
