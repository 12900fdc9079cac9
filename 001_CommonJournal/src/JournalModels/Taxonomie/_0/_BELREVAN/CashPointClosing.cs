/*
 * Serializable root of one cash point closing, which holds its number, taxonomy version, head,
 * cash statement, transactions and security sections.
 */
using System;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN
{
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
