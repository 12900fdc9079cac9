/*
 * Turns the tax-rate entries of a taxable receipt into a TaxRowList, with one TaxRow per entry in
 * the same order. Each row is stamped with the header's end time and clerk info and marked as
 * ReceiptTax. The base CreateNewRow hook is not supported and throws, so rows are built with the
 * private CreateRow instead.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.RegistrationReceipt
{
    public class TaxableReceipt2TaxRows : ARowConverter<TaxRowList, TaxableReceipt>
    {
        /// <summary>
        /// A list is never built from a header alone; callers must go through Convert.
        /// </summary>
        protected override TaxRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotImplementedException();
        }

        private TaxRow CreateRow(ReceiptHeader pHeader)
        {
            var result = new TaxRow(pHeader.EndDateTime, "", pHeader.ClerkInfo);
            return result;
        }

        public override TaxRowList Convert(TaxableReceipt pTaxableReceipt)
        {
            if (pTaxableReceipt == null) { throw new System.ArgumentNullException("pTaxableReceipt"); }

            var result = new TaxRowList();
            // A receipt with no Taxes collection yields an empty list, not null.
            if (pTaxableReceipt.Taxes == null) { return result; }

            // The header must be non-null whenever Taxes has entries, because CreateRow reads
            // EndDateTime and ClerkInfo from it.
            ReceiptHeader header = pTaxableReceipt.Header;
            TaxRow newRow;

            // Each entry's rate, tax ID, gross, net and tax amounts are copied as they are. For
            // example, a receipt with two tax-rate entries gives a list of two rows in the same
            // order.
            foreach (RegistrationReceiptTaxRate taxRate in pTaxableReceipt.Taxes)
            {
                newRow = this.CreateRow(header);
                newRow.Rate = taxRate.Rate;
                newRow.TaxID = taxRate.TaxID;
                newRow.GrossAmount = taxRate.GrossAmount;
                newRow.NetAmount = taxRate.NetAmount;
                newRow.TaxAmount = taxRate.TaxAmount;
                newRow.Type = TaxRowOriginType.ReceiptTax;
                result.Add(newRow);
            }
            return result;
        }
    }
}
