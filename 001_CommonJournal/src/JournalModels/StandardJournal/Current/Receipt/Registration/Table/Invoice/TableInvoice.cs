/*
 * Collects the receipts that make up a table invoice and keeps their part numbering consistent.
 * AddContainingReceipt appends a receipt, links table receipts back to this invoice and renumbers
 * everything by header receipt number, with the invoice itself as the last part.
 * GetTaxedTabledBalances returns the contained table balances that carry taxes, or an empty list.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice
{  
  [Serializable]
  public class TableInvoice : ATableReceipt
  {
    public ReceiptList ContainingReceipts { get; set; }

    public long InvoiceNumber { get; set; }
    public long GuestNumber { get; set; }

    public void AddContainingReceipt(AReceipt pReceipt)
    {
      if (pReceipt == null) return;

      if (ContainingReceipts == null)
      {
        ContainingReceipts = new ReceiptList();
      }

      ContainingReceipts.Add(pReceipt);

      var orderedList = ContainingReceipts.OrderBy(p => p.Header.ReceiptNumber).ToList();


      if (pReceipt is ATableReceipt)
      {
        var tableReceipt = pReceipt as ATableReceipt;
        tableReceipt.BelongsToInvoice = this;
      }


      // The invoice counts as the final part: with contained receipts numbered 12, 7 and 9,
      // receipts 7, 9 and 12 become parts 1 to 3 and the invoice becomes part 4, all with
      // TotalParts 4. Non-table receipts take a slot but get no numbers.
      Part = orderedList.Count + 1;
      TotalParts = orderedList.Count + 1;
      for (int i = 0; i < orderedList.Count; i++)
      {
        var positionableReceipt = orderedList[i] as ATableReceipt;
        if (positionableReceipt != null)
        {
          positionableReceipt.Part = i + 1;
          positionableReceipt.TotalParts = ContainingReceipts.Count + 1;
        }
      }
    }

    public ReceiptList GetTaxedTabledBalances()
    {
      ReceiptList taxedTabledBalances = new ReceiptList();

      if (ContainingReceipts != null)
      {
        foreach (var containingReceipt in ContainingReceipts)
        {
          if (containingReceipt is TableBalanceReceipt)
          {
            var tableBalanceReceipt = containingReceipt as TableBalanceReceipt;
            if (tableBalanceReceipt.Taxes != null)
            {
              taxedTabledBalances.Add(containingReceipt);
            }
          }
        }
      }

      return taxedTabledBalances;
    }
  }
}
