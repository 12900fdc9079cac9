using System.Collections.Generic;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes.TotalAmounts
{
    /// <summary>
    /// holds total amounts in different situations (DISCOUNT,NONE.)
    /// </summary>
    public class TotalAmounts : List<TotalAmount>
    { }
}
