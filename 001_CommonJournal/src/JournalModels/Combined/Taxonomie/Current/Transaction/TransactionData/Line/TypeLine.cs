/*
 * Line subtype without members of its own; ATransactionLine registers it with XmlInclude.
 */
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class TypeLine : ATransactionLine
    {
    }
}
