/*
 * Serializable root of a cash point closing, grouping the number, taxonomy version, custom field
 * definitions, head, cash statement, transactions and security.
 */
using System;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement;
using Common_Journal.JournalModels.Taxonomie.Current.General.CustomFields;
using Common_Journal.JournalModels.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction;

namespace Common_Journal.JournalModels.Taxonomie.Current
{
    [Serializable]
    public class CashPointClosing
    {
        /// <summary>
        /// Renaming any of these lowercase properties changes the field names written by
        /// serializers that use member names.
        /// </summary>
        public long number { get; set; }
        public string taxonomy_version { get; set; }

        public CustomFieldDefinitions custom_field_definitions { get; set; }
        public Head.Head head { get; set; }
        public CashStatement.CashStatement cash_statement { get; set; }
        public Transactions transactions { get; set; }
        public Security.Security security { get; set; }
    }
}
