/*
 * Holds one cash point closing as a plain serializable record: its number, taxonomy version,
 * custom field definitions, head, cash statement, transactions and security block. The snake_case
 * property names stay as they are because the journal model writes them straight to JSON and the
 * schema test validates that JSON.
 */
using System;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.CustomFields;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current
{
    [Serializable]
    public class CashPointClosing
    {

        /// <summary>
        /// Used in the export file name and in the closing references that validation messages
        /// carry.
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
