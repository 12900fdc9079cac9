/*
 * Maps each payment element of a pay-in or pay-out receipt to its own cashflow row marked as
 * direct drawer access, carrying the header's end time and clerk info together with the element's
 * amount and cashflow type. Foreign-currency elements also carry their currency's factor and name.
 * A missing payment or element list gives an empty list.
 */
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.Validation;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Cashflow
{
    public class PayinPayoutReceipt2CashflowRowConverter : ARowConverter<CashflowRowList, PayinPayoutReceipt>
    {
        protected override CashflowRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotImplementedException();
        }

        private CashflowRow CreateSingleRow(ReceiptHeader pHeader)
        {
            if(pHeader == null) throw new ArgumentNullException("pHeader");

            var row = new CashflowRow(pHeader.EndDateTime, "", pHeader.ClerkInfo);

            return row;
        }
        
        public override CashflowRowList Convert(PayinPayoutReceipt pReceipt)
        {
            if (pReceipt == null) throw new ArgumentNullException("pReceipt");

            // A null header throws here even when there are no elements to convert, since
            // CreateSingleRow checks it before the loop.
            var row = CreateSingleRow(pReceipt.Header);
            var cfRows = new CashflowRowList();

            if (pReceipt.ReceiptPayment != null && pReceipt.ReceiptPayment.Elements != null)
            {
                foreach (var element in pReceipt.ReceiptPayment.Elements)
                {
                    // Each element gets a fresh row, so rows already added to the list are not
                    // changed by later iterations.
                    row = CreateSingleRow(pReceipt.Header);
                    if (element as ForeignCurrencyPaymentElement != null)
                    {
                        var foreignPayment = element as ForeignCurrencyPaymentElement;
                        // Currency is only read when it is set.
                        if (foreignPayment.Currency != null)
                        {
                            row.ConversionFactor = foreignPayment.Currency.Factor;
                            row.IndividualName = foreignPayment.Currency.Name;
                        }
                    }
                    row.Amount = element.Amount;
                    row.CashflowEntryType = CashflowEntryType.DirectDrawerAccess;
                    // A currency name set above takes precedence. The payment type name is only a
                    // fallback, e.g. for non-foreign elements or for a currency without a name.
                    if (string.IsNullOrEmpty(row.IndividualName))
                    {
                        row.IndividualName = element.IndividualPaymentTypeName;
                    }
                    row.Type = element.CashflowType;

                    cfRows.Add(row);
                }
            }

            return cfRows;
        }
    }
}
