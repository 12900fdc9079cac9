using System.Collections.Generic;

namespace Common_Journal.JournalModels.Tables.ReceiptTaxes.TotalAmounts
{
    /// <summary>
    /// [TotalAmounts.cs]
    /// Date of creation: 28-02-2023
    /// </summary>
    public class TotalAmounts:List<TotalAmount>
    {
    }
}
