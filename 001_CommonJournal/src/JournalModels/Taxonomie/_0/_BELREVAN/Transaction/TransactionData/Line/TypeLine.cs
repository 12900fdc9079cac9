/*
 * Line subtype that adds nothing to ATransactionLine and keeps its in_house default.
 */
using System;
namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class TypeLine : ATransactionLine
    {
        public TypeLine()
        {
        }
    }
}
