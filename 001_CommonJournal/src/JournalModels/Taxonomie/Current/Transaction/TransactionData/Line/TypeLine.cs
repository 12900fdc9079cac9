/*
 * A transaction line that adds nothing to the base line.
 */
using System;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class TypeLine : ATransactionLine
    {
    }
}
