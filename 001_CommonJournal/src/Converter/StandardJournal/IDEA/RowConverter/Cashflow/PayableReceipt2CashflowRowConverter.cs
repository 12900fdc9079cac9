/*
 * Turns the payment of a payable receipt into cashflow rows: a row for each payment element plus
 * an optional drawback row. Every row starts from CreateRow, which stamps the header's end time,
 * clerk info, receipt number and training flag and marks the entry as a payment. The
 * element-specific helpers then overwrite amount, name and cashflow type on that row.
 * Foreign-currency rows are merged into the result with AddOrAggregate, while all other rows are
 * appended with Add.
 */
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.Validation;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.Cashflow
{
    public class PayableReceipt2CashflowRowConverter : ARowConverter<CashflowRowList, PayableReceipt>
    {
        /// <summary>
        /// Called once per row because the helpers mutate the returned instance; sharing one row
        /// across elements would let later elements overwrite rows already in the list.
        /// </summary>
        private static CashflowRow CreateRow(ReceiptHeader pHeader)
        {
            var row = new CashflowRow(pHeader.EndDateTime, "", pHeader.ClerkInfo)
            {
                FkReceiptID = pHeader.ReceiptNumber,
                CashflowEntryType = CashflowEntryType.Payment,
                IsTraining = pHeader.IsTrainingReceipt
            };
            
            return row;
        }

        protected override CashflowRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotImplementedException();
        }

        public override CashflowRowList Convert(PayableReceipt pReceipt)
        {
            // The header is required because CreateRow reads it for every row. A receipt with no
            // payment or no elements still passes this check and yields an empty list.
            if (pReceipt == null || pReceipt.Header == null) throw new ArgumentNullException("pReceipt");
            
            var cfRows = new CashflowRowList();

            var payment = pReceipt.ReceiptPayment;

            if (payment != null && payment.Elements != null)
            {
                foreach (var paymentElement in payment.Elements)
                {
                    // Foreign currency is checked before the general path, so such an element gets
                    // type ForeignCurrency and its conversion factor instead of the element's own
                    // CashflowType.
                    if (paymentElement as ForeignCurrencyPaymentElement != null)
                    {
                        var newCFRows = ForeignCurrencyPaymentToRows(paymentElement, pReceipt);
                        cfRows.AddOrAggregate(newCFRows);
                        continue;
                    }

                    var row = CreateRow(pReceipt.Header);

                    row = PaymentElementToCashflowRow(paymentElement, row);
                    cfRows.Add(row);
                }

                // Add Drawback row
                if (payment.Drawback != 0m)
                {
                    // The drawback is only looked at when Elements is non-null, and a zero
                    // drawback adds nothing. Any other value, positive or negative, is copied
                    // unchanged into a ReturnedMoney cash row.
                    var drawbackRow = CreateRow(pReceipt.Header);
                    drawbackRow = CreateDrawbackRow(payment.Drawback, drawbackRow);
                    if (drawbackRow != null)
                        cfRows.Add(drawbackRow);
                }
            }

            return cfRows;
        }

        /// <summary>
        /// Overwrites amount, entry type and cashflow type on the passed row, keeping the receipt
        /// fields CreateRow already set.
        /// </summary>
        private static CashflowRow CreateDrawbackRow(decimal pDrawback, CashflowRow pRow)
        {
            if (pRow == null) return null;

            pRow.Amount = pDrawback;
            pRow.CashflowEntryType = CashflowEntryType.ReturnedMoney;
            pRow.Type = CashFlowType.Cash;

            return pRow;
        }

        /// <summary>
        /// Creates a new list with a Cashflow-Row
        /// Required because some rows need more or less then one row
        /// </summary>
        /// <param name="pElement"> PaymentElement </param>
        /// <param name="pReceipt"> Payable-Receipt </param>
        private CashflowRowList ForeignCurrencyPaymentToRows(PaymentElement pElement, PayableReceipt pReceipt)
        {
            var list = new CashflowRowList();

            var row = CreateRow(pReceipt.Header);

            // The cast assumes the caller has already checked the element type, as Convert does.
            // The conversion factor is only set when Currency is present.
            var foreignPayment = pElement as ForeignCurrencyPaymentElement;
            row.Type = CashFlowType.ForeignCurrency;
            row.Amount = pElement.Amount;
            row.IndividualName = pElement.IndividualPaymentTypeName;
            if (foreignPayment.Currency != null)
                row.ConversionFactor = foreignPayment.Currency.Factor;

            list.Add(row);

            return list;
        }

        /// <summary>
        /// Copies amount, payment type name and the element's own cashflow type onto the row. A
        /// null row or element throws ArgumentException.
        /// </summary>
        private static CashflowRow PaymentElementToCashflowRow(PaymentElement pElement, CashflowRow pRow)
        {
            if (pRow == null || pElement == null) throw new ArgumentException();
            
            pRow.Amount = pElement.Amount;
            pRow.IndividualName = pElement.IndividualPaymentTypeName;
            pRow.Type = pElement.CashflowType;

            return pRow;
        }
    }
}
