using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    /// <summary>
    /// Geld einlage oder Ausage
    /// </summary>
    [Serializable]
    public class TypeLine : ATransactionLine
    {
    }
}
