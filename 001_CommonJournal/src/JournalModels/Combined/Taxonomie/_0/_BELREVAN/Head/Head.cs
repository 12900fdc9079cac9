/*
 * Holds the journal head: the company, the creation date and the first and last sequence numbers
 * covered. creation_date is produced by TaxonomieDateFormatter from CreationDateAsDateTime on each
 * read and has no setter, so only the DateTime can be assigned; unset, it is DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.SimpleSerializer.Attributes;
using Common_Journal.SimpleSerializer.Interfaces;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head
{
    [Serializable]
    public class Head
    {
        #region Properties

        public Company company { get; set; }
        public string creation_date { get { return TaxonomieDateFormatter.DateToString(CreationDateAsDateTime); } }

        [IgnoreDataMember]
        public DateTime CreationDateAsDateTime { get; set; }
        public long start_sequence_number { get; set; }
        public long end_sequence_number { get; set; }

        #endregion

        #region Constructors

        public Head()
        {
        }

        #endregion
    }
}
