/*
 * Converts payable receipts and pay-in/pay-out receipts into lists of cashflow rows, with one row
 * per payment element. For a payable receipt, every row is stamped from the receipt header by
 * CreateRow. Foreign-currency elements go through their own path, which also records the currency
 * conversion factor, and they are added with AddOrAggregate instead of Add. A nonzero drawback
 * adds one final cash row whose entry type is ReturnedMoney. The pay-in/pay-out converter builds a
 * bare row for each element and marks it DirectDrawerAccess. In both converters Convert is the
 * only working entry point, because CreateNewRow throws.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables;


namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.Cashflow
{
    public class PayableReceipt2CashflowRowConverter : ARowConverter<CashflowRowList, PayableReceipt>
    {
        /// <summary>
        /// Builds a row that carries the header's date, clerk, training flag and receipt number,
        /// the last one as a foreign key. Its entry type defaults to Payment, and callers then fill
        /// in the amount and type, and for a drawback they also replace the entry type.
        /// </summary>
        private static CashflowRow CreateRow(ReceiptHeader pHeader)
        {
            return new CashflowRow(pHeader.DateTime, "", pHeader.ClerkInfo)
            {
                FkReceiptID = pHeader.ReceiptNumber,
                CashflowEntryType = CashflowEntryType.Payment,
                IsTraining = pHeader.IsTrainingReceipt
            };
        }

        /// <summary>
        /// One receipt yields a list here, so the single-row factory is not supported and Convert
        /// uses CreateRow instead.
        /// </summary>
        protected override CashflowRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotSupportedException();
        }

        public override CashflowRowList Convert(PayableReceipt pReceipt)
        {
            // A missing header is reported as a null receipt, because CreateRow reads the header's
            // fields.
            if (pReceipt == null || pReceipt.Header == null)
            {
                throw new ArgumentNullException(nameof(pReceipt));
            }

            var _Return = new CashflowRowList();
            ReceiptPayment receiptPayment = pReceipt.ReceiptPayment;
            // Without payment data the result is an empty list, and any drawback is skipped as
            // well.
            if (receiptPayment != null && receiptPayment.Elements != null)
            {
                foreach (PaymentElement currentElem in receiptPayment.Elements)
                {
                    if (currentElem is ForeignCurrencyPaymentElement)
                    {
                        // Elements of this type are excluded from the generic mapping, so they are
                        // never written with only the element's own CashflowType.
                        CashflowRowList foreignCashflow = ForeignCurrencyPaymentToRows(currentElem, pReceipt);
                        _Return.AddOrAggregate(foreignCashflow);
                    }
                    else
                    {
                        // Each element gets a new row object, so no two rows in the list share
                        // state.
                        CashflowRow _CurrRow = CreateRow(pReceipt.Header);
                        _CurrRow = PaymentElementToCashflowRow(currentElem, _CurrRow);
                        _Return.Add(_CurrRow);
                    }
                }

                // The drawback is handled after all elements, so its row is always last. For
                // example, two cash elements and a drawback of 5 give three rows, and the third
                // has Amount 5 and type Cash.
                if (receiptPayment.Drawback != 0M)
                {
                    CashflowRow _DrawbackRow = CreateRow(pReceipt.Header);
                    _DrawbackRow = CreateDrawbackRow(receiptPayment.Drawback, _DrawbackRow);
                    if (_DrawbackRow != null)
                    {
                        _Return.Add(_DrawbackRow);
                    }
                }
            }

            return _Return;
        }

        /// <summary>
        /// Reuses the header-stamped row and relabels it as cash returned money, copying the
        /// drawback value unchanged as the amount.
        /// </summary>
        private static CashflowRow CreateDrawbackRow(decimal pDrawback, CashflowRow pRow)
        {
            if (pRow == null)
            {
                return null;
            }

            pRow.Amount = pDrawback;
            pRow.CashflowEntryType = CashflowEntryType.ReturnedMoney;
            pRow.Type = CashFlowType.Cash;

            return pRow;
        }

        /// <summary>
        /// The element must be a ForeignCurrencyPaymentElement, since foreignPaymentElem is
        /// dereferenced without a null check; Convert guarantees this with its type test. When
        /// Currency is null, ConversionFactor keeps whatever value the new row has.
        /// </summary>
        private CashflowRowList ForeignCurrencyPaymentToRows(PaymentElement pElement, PayableReceipt pReceipt)
        {
            CashflowRowList _Return = new CashflowRowList();
            CashflowRow _CurrRow = CreateRow(pReceipt.Header);
            ForeignCurrencyPaymentElement foreignPaymentElem = (pElement as ForeignCurrencyPaymentElement);

            _CurrRow.Type = CashFlowType.ForeignCurrency;
            _CurrRow.Amount = pElement.Amount;
            _CurrRow.IndividualName = pElement.IndividualPaymentTypeName;
            if (foreignPaymentElem.Currency != null)
            {
                _CurrRow.ConversionFactor = foreignPaymentElem.Currency.Factor;
            }
            _Return.Add(_CurrRow);

            return _Return;
        }

        /// <summary>
        /// The entry type stays Payment from CreateRow, while the flow type comes from the element
        /// itself.
        /// </summary>
        private static CashflowRow PaymentElementToCashflowRow(PaymentElement pElement, CashflowRow pRow)
        {
            if (pRow == null || pElement == null)
            {
                throw new ArgumentException();
            }

            pRow.Amount = pElement.Amount;
            pRow.IndividualName = pElement.IndividualPaymentTypeName;
            pRow.Type = pElement.CashflowType;

            return pRow;
        }
    }

    /// <summary>
    /// Pay-in/pay-out rows carry only date and clerk from the header, with no receipt number or
    /// training flag, unlike the payable-receipt rows.
    /// </summary>
    public class PayinPayoutReceipt2CashflowRowConverter : ARowConverter<CashflowRowList, PayinPayoutReceipt>
    {
        protected override CashflowRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotSupportedException();
        }

        private CashflowRow CreateSingleRow(ReceiptHeader pHeader)
        {
            if (pHeader == null)
            {
                throw new ArgumentNullException(nameof(pHeader));
            }
            return new CashflowRow(pHeader.DateTime, "", pHeader.ClerkInfo);
        }

        public override CashflowRowList Convert(PayinPayoutReceipt pReceipt)
        {
            if (pReceipt == null)
            {
                throw new ArgumentNullException(nameof(pReceipt));
            }

            // A null header throws here, even when the receipt has no payment elements.
            CashflowRow _Current = CreateSingleRow(pReceipt.Header);
            var result = new CashflowRowList();

            if (pReceipt.ReceiptPayment != null && pReceipt.ReceiptPayment.Elements != null)
            {
                foreach (PaymentElement currElement in pReceipt.ReceiptPayment.Elements)
                {
                    if (currElement is ForeignCurrencyPaymentElement)
                    {
                        ForeignCurrencyPaymentElement _currency = (currElement as ForeignCurrencyPaymentElement);
                        // When a currency is set, the currency name takes priority over the payment
                        // type name.
                        if (_currency.Currency != null)
                        {
                            _Current.ConversionFactor = _currency.Currency.Factor;
                            _Current.IndividualName = _currency.Currency.Name;
                        }
                    }

                    // All rows are tagged DirectDrawerAccess whatever kind of element they come
                    // from.
                    _Current.Amount = currElement.Amount;
                    _Current.CashflowEntryType = CashflowEntryType.DirectDrawerAccess;

                    // The payment type name is only a fallback. A currency element with a named
                    // Currency keeps that name, while any other element, or a currency element
                    // whose Currency is null or unnamed, takes IndividualPaymentTypeName.
                    if (string.IsNullOrEmpty(_Current.IndividualName))
                    {
                        _Current.IndividualName = currElement.IndividualPaymentTypeName;
                    }

                    _Current.Type = currElement.CashflowType;

                    result.Add(_Current);
                    // A new row is needed after each Add; otherwise the next element would
                    // overwrite the row already in the list, including a currency name left over
                    // from it.
                    _Current = CreateSingleRow(pReceipt.Header);
                }
            }

            return result;
        }
    }
}
