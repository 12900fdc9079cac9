/*
 * Taxable receipt tied to a table number, with Part and TotalParts giving its place among receipts
 * grouped under a TableInvoice; TableInvoice.AddContainingReceipt sets BelongsToInvoice and
 * renumbers these parts.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General
{
  [Serializable]
  public abstract class ATableReceipt : TaxableReceipt
  {
    public long TableNumber
    {
      get;
      set;
    }

    public int Part { get; set; }
    public int TotalParts { get; set; }

    public TableInvoice BelongsToInvoice { get; set; }
  }
}
