/*
 * Root record of a cash point closing: a sequence number, the taxonomy version string, and the
 * head, cash statement, transaction and security parts; it holds data only.
 */
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN
{
    /// <summary>
    /// Kassenabschluss
    /// </summary>
    [Serializable]
    public class CashPointClosing
    {
        public long number { get; set; }
        public string taxonomy_version { get; set; }
        public Head.Head head { get; set; }
        public CashStatement.CashStatement cash_statement { get; set; }
        public Transaction.Transactions transactions { get; set; }
        public Security.Security security { get; set; }
    }
}
