/*
 * Converts a list of journal receipts into a taxonomy Transactions collection, one transaction per
 * receipt in input order. Each receipt first gets a head built from its header and the closing it
 * belongs to. Its concrete type then decides the transaction type, allocation groups, security
 * block, lines, per-VAT amounts and payment types. Positions become lines through a type switch
 * that attaches a business case, item data and per-VAT amounts, with tax rates mapped to VAT IDs
 * through the supplied VatDefinitions. The static flag HandleMissingSecurityWithTIMError is shared
 * state, read on every conversion.
 */
using System;
using System.Collections.Generic;

using Common_Journal.General.ISO;
using Common_Journal.Helper.Converter;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.Taxonomie.Current;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Security;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._1._0.Transactions
{
    /// <summary>
    /// Converts a JournalReceipt to the Taxonomie-Standard
    /// </summary>
    public static class TransactionConverter
    {
        /// <summary>
        /// Process-wide switch read by CreateTransactionFromReceipts. When true, a taxable receipt
        /// with no security element gets a substitute insika security block built from fixed values
        /// instead of no security at all. Changing it affects every later conversion in the
        /// process.
        /// </summary>
        public static bool HandleMissingSecurityWithTIMError = false;

        #region Public

        /// <summary>
        /// Builds one Transaction per receipt. The head from ReceiptHeader2TransactionHead is
        /// created first; the type branches below may overwrite its TransactionTypeAsEnum and fill
        /// data. pBelongsToCPC is dereferenced down to its cash register id for every head and
        /// line, so it must not be null when receipts are present.
        /// </summary>
        public static Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions CreateTransactionFromReceipts(ReceiptList pReceipts, VatDefinitions pVatDefinitions, CashPointClosing pBelongsToCPC)
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions result = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transactions();

            // A null receipt list yields an empty Transactions object, not null.
            if (pReceipts != null)
            {
                foreach (AReceipt receipt in pReceipts)
                {
                    Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction currentTransaction = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Transaction(pBelongsToCPC)
                    {
                        head = ReceiptHeader2TransactionHead(receipt, pBelongsToCPC),
                        data = new Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.TransactionData()
                    };

                    // Receipts that are neither taxable, a report nor a payin/payout receipt keep
                    // only the head and an empty data object, plus the type name added at the end.
                    if (receipt is TaxableReceipt)
                    {
                        TaxableReceipt tReceipt = receipt as TaxableReceipt;

                        // Table receipts keep the transaction type set in the head unless one of
                        // the three subtypes below overrides it. For example, a TableInvoice stays
                        // Beleg through ReceiptTypeToTransactionType.
                        if (tReceipt is ATableReceipt)
                        {
                            ATableReceipt aTableReceipt = tReceipt as ATableReceipt;
                            // For TableNumber 12 this gives the allocation token "Table# 12".
                            string allocationToken = "Table# " + aTableReceipt.TableNumber;

                            // allocation_groups may still be null on a fresh head, so it is
                            // created on demand before the first Add.
                            if (currentTransaction.head.allocation_groups == null)
                                currentTransaction.head.allocation_groups = new List<string>();

                            currentTransaction.head.allocation_groups.Add(allocationToken);

                            if (receipt is ProformaInvoice)
                            {
                                currentTransaction.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                            }
                            else if (receipt is TableBalanceChangedReceipt)
                            {
                                currentTransaction.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                            }
                            else if (receipt is ATablePositionTransferReceipt)
                            {
                                ATablePositionTransferReceipt ptReceipt =
                                    receipt as ATablePositionTransferReceipt;
                                currentTransaction.head.TransactionTypeAsEnum = TransactionType.AVSonstige;

                                // A transfer receipt ends up with three tokens. Moving table 3 to
                                // table 7 gives "Table# 3", "table# 3" and " -> table#7", with the
                                // spelling and spacing exactly as written here.
                                string token1 = "table# " + ptReceipt.TableNumber;
                                string token2 = " -> table#" + ptReceipt.TargetTable;
                                currentTransaction.head.allocation_groups.Add(token1);
                                currentTransaction.head.allocation_groups.Add(token2);
                            }
                        }
                        else
                        {
                            // Taxable receipts that are not table receipts are always typed Beleg,
                            // whatever the head helper chose.
                            currentTransaction.head.TransactionTypeAsEnum = TransactionType.Beleg;
                        }

                        // Only an Insika security element produces a security block. A non-null
                        // element of another type leaves security null, and the flag below is not
                        // consulted in that case.
                        if (tReceipt.Security != null)
                        {
                            if (tReceipt.Security is InsikaTransactionSecurityElement)
                            {
                                InsikaTransactionSecurityElement iSec = tReceipt.Security as InsikaTransactionSecurityElement;

                                // The position hash is taken from the debug information as a
                                // hexadecimal string and re-encoded to Base64 before it is stored.
                                String nHash = iSec.InsikaDebugInformation.GetInfoByType(
                                    InsikaDebugInfoType.PositionHash);
                                nHash = ConvertHelper.HexadecimalStringToBase64String(nHash);

                                // TypeAsEnum is mapped through
                                // GeneralSecurityType2TaxoSecurityType, which throws for any type
                                // other than TIM. That exception leaves this method and stops the
                                // whole conversion.
                                currentTransaction.security = new TransactionSecurity()
                                {
                                    operator_field = OperatorField.name,
                                    tim_seq_no_transaction = iSec.SequenceNumber,
                                    tim_signature = iSec.Signature.ToBase64String(),
                                    TypeAsEnum = GeneralSecurityType2TaxoSecurityType(iSec.Type),
                                    tim_hash_transaction_items = nHash
                                };

                                // Taxpayer identification is copied only when TIM information is
                                // present. Otherwise tim_tp_id and tim_tp_id_no keep whatever
                                // TransactionSecurity initialises them to.
                                if (iSec.TIMInformation != null)
                                {
                                    TimTaxpayerInformation tpInfo = iSec.TIMInformation.TaxpayerInformation;
                                    currentTransaction.security.tim_tp_id = tpInfo.TIMTpID;
                                    currentTransaction.security.tim_tp_id_no = (int)tpInfo.TIMIdentificationNumber;
                                }

                            }
                        }
                        else if (HandleMissingSecurityWithTIMError)
                        {
                            // Substitute block used only when the static flag is set. It takes the
                            // receipt number as sequence number, empty signature and hash strings,
                            // and the fixed taxpayer values as written.
                            currentTransaction.security = new TransactionSecurity()
                            {
                                operator_field = OperatorField.name,
                                tim_seq_no_transaction = tReceipt.Header.ReceiptNumber,
                                tim_signature = "",
                                TypeAsEnum = SecurityType.insika,
                                tim_hash_transaction_items = "",
                                tim_tp_id = "TIM-Ausfall",
                                tim_tp_id_no = 165
                            };
                        }

                        // Lines are built from the regular positions first. For a balance-changed
                        // receipt they are replaced just below.
                        if (tReceipt.Positions != null)
                        {
                            currentTransaction.data.lines = PositionList2Lines(tReceipt.Positions, pVatDefinitions, pBelongsToCPC);
                        }

                        if (receipt is TableBalanceChangedReceipt)
                        {
                            TableBalanceChangedReceipt tbrReceipt = receipt as TableBalanceChangedReceipt;
                            // For a balance-changed receipt only the changed positions count, so
                            // the lines built above are discarded. The tax removal runs
                            // afterwards, so it acts on these new lines.
                            currentTransaction.data.lines = PositionList2Lines(tbrReceipt.ChangedPositions, pVatDefinitions, pBelongsToCPC);
                            currentTransaction.data.RemoveTaxes();
                        }
                        else if (receipt is ATablePositionTransferReceipt)
                        {
                            // Transfer and proforma receipts keep their position lines. They get
                            // no per-VAT totals, gross amount or payment types, because only the
                            // final else branch fills those.
                            currentTransaction.data.RemoveTaxes();
                        }
                        else if (receipt is ProformaInvoice)
                        {
                            currentTransaction.data.RemoveTaxes();
                        }
                        else
                        {
                            // Per-VAT totals come from the receipt-level tax list. A null tax list
                            // gives an empty AmountsPerVatID, while full_amount_incl_vat is set
                            // only when the list exists.
                            currentTransaction.data.amounts_per_vat_id = Taxrates2AmountsPerVatID
                                (tReceipt.Taxes, pVatDefinitions);

                            if (tReceipt.Taxes != null)
                            {
                                currentTransaction.data.full_amount_incl_vat = tReceipt.Taxes.
                                    GetTotalGrossAmount();
                            }

                            // Payment types are built only when a payment exists. Otherwise
                            // payment_types keeps its default from TransactionData.
                            if (tReceipt.ReceiptPayment != null)
                            {
                                currentTransaction.data.payment_types = PaymentToPaymentTypes(
                                    tReceipt.ReceiptPayment);
                            }
                        }
                    }
                    else if (receipt is AReport)
                    {
                        // Reports carry no lines or amounts, only the head with type AVSonstige.
                        currentTransaction.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                    }
                    else if (receipt is PayinPayoutReceipt)
                    {
                        // Payin/payout receipts are converted without a null check on Positions.
                        // Their lines therefore always exist, and the per-VAT totals are
                        // aggregated from those lines rather than read from a tax list.
                        PayinPayoutReceipt ppReceipt = receipt as PayinPayoutReceipt;

                        currentTransaction.head.TransactionTypeAsEnum = TransactionType.Beleg;
                        currentTransaction.data.lines = PositionList2Lines(ppReceipt.Positions,
                            pVatDefinitions, pBelongsToCPC);
                        currentTransaction.data.payment_types = PaymentToPaymentTypes(
                            ppReceipt.ReceiptPayment);

                        currentTransaction.data.amounts_per_vat_id =
                            currentTransaction.data.lines.GetAggregatedTaxes();
                        // The gross total is the sum returned by GetTotalAmount(false) over the
                        // positions, not a value taken from the payment.
                        var taxableAmountSum = ppReceipt.Positions.GetTotalAmount(false);
                        currentTransaction.data.full_amount_incl_vat = taxableAmountSum;
                    }

                    // Records the concrete receipt class name on every transaction, for example
                    // "TableInvoice", whichever branch above was taken.
                    currentTransaction.AddSpecificTransactionType(receipt.GetType().Name);
                    result.Add(currentTransaction);
                }
            }
            return result;

        }

        /// <summary>
        /// Maps the journal security type to the taxonomy one. Only TIM is supported and becomes
        /// insika; Other throws NotImplementedException, and any other value throws
        /// ArgumentOutOfRangeException naming the parameter.
        /// </summary>
        private static SecurityType GeneralSecurityType2TaxoSecurityType(Common_Journal.JournalModels.General.Security.SecurityType type)
        {
            switch (type)
            {
                case JournalModels.General.Security.SecurityType.TIM:
                    return SecurityType.insika;
                case JournalModels.General.Security.SecurityType.Other:
                    throw new NotImplementedException();
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Builds a single-entry AmountsPerVatID under the untaxable VAT ID with equal net and
        /// gross amounts, for example 20 and 20, and no VAT amount set.
        /// </summary>
        private static AmountsPerVatID CreateUntaxableAmount(decimal pTotalAmount, VatDefinitions pDef)
        {
            AmountsPerVatID aAmountsPerVatIDD = new AmountsPerVatID();

            VatAmount vatAmountD = new VatAmount()
            {
                id = pDef.GetUntaxableID(),
                incl_vat = pTotalAmount,
                excl_vat = pTotalAmount
            };

            aAmountsPerVatIDD.Add(vatAmountD);
            return aAmountsPerVatIDD;
        }


        #endregion

        #region Private

        /// <summary>
        /// Converts positions one to one, in list order, so line count equals position count. A
        /// null list yields an empty line list.
        /// </summary>
        private static TransactionLineList PositionList2Lines(RegistrationReceiptPositionList pPositions,
            VatDefinitions pVatDef, CashPointClosing pBelongsToCpc)
        {
            TransactionLineList result = new TransactionLineList();

            if (pPositions != null)
            {
                foreach (ARegistrationReceiptPosition position in pPositions)
                {
                    ATransactionLine line = Position2TransactionLine(position, result, pVatDef, pBelongsToCpc);
                    result.Add(line);
                }
            }
            return result;
        }

        /// <summary>
        /// Converts payment elements to payment types, all in EUR except foreign-currency elements.
        /// The receipt's drawback is folded into the first cash entry, or added as a separate cash
        /// entry if no element maps to cash.
        /// </summary>
        private static PaymentTypes PaymentToPaymentTypes(ReceiptPayment pReceiptPayment)
        {
            PaymentTypes result = new PaymentTypes();

            if ((pReceiptPayment != null) && (pReceiptPayment.Elements != null))
            {
                // Local copy that is consumed at most once. It is set to zero as soon as a cash
                // entry absorbs it.
                decimal drawback = pReceiptPayment.Drawback;

                foreach (PaymentElement paymentElement in pReceiptPayment.Elements)
                {
                    if (paymentElement != null)
                    {
                        // The payment type is derived from the element's individual name by
                        // Name2PaymentTypeConverter, and that name is also kept as the entry's
                        // name.
                        string individualPaymentTypeName = paymentElement.IndividualPaymentTypeName;
                        PaymentTypeEnum paymentTypeEnum = Name2PaymentTypeConverter.ConvertName2PaymentType
                            (individualPaymentTypeName);

                        PaymentType paymentType = new PaymentType()
                        {
                            amount = paymentElement.Amount,
                            CurrencyCodeEnum = CurrencyCode.EUR,
                            TypeAsEnum = paymentTypeEnum,
                            name = individualPaymentTypeName
                        };

                        // Only the first element that maps to Bar gets the drawback.
                        if (paymentType.TypeAsEnum == PaymentTypeEnum.Bar)
                        {
                            // Example: drawback 3 with a card element of 10 and a cash element of
                            // 20 gives card 10 and cash 23. Drawback becomes zero, so no extra
                            // entry is added below.
                            paymentType.amount += drawback;
                            drawback = Decimal.Zero;
                        }

                        if (paymentElement is ForeignCurrencyPaymentElement)
                        {
                            ForeignCurrencyPaymentElement fPaymentElement = paymentElement as
                                ForeignCurrencyPaymentElement;
                            // The foreign-currency type replaces the object built above and keeps
                            // its amount, which includes the drawback only if it was applied there.
                            paymentType = new ForeignCurrencyPaymentType(paymentType)
                            {
                                amount = paymentType.amount,
                                foreign_amount = fPaymentElement.ValueForeignCurrency,
                                name = fPaymentElement.Currency.Name,
                                CurrencyCodeEnum = CurrencyCode.Unknown
                            };
                        }

                        // Null elements are skipped, so the result can have fewer entries than
                        // Elements.
                        result.Add(paymentType);
                    }
                }

                // A remaining non-zero drawback means no element mapped to Bar. For example,
                // drawback 3 with only a card payment of 10 adds a separate "Bar" entry of 3.
                if (drawback != Decimal.Zero)
                {
                    if (!result.TypeExists(PaymentTypeEnum.Bar))
                    {
                        //Add Cash-Expense for drawback
                        PaymentType cashexpense = new PaymentType()
                        {
                            amount = drawback,
                            CurrencyCodeEnum = CurrencyCode.EUR,
                            TypeAsEnum = PaymentTypeEnum.Bar,
                            name = "Bar"
                        };
                        result.Add(cashexpense);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Produces one line per position: item lines for sales and cancellations, type lines for
        /// charges, discounts, payins, payouts and tips, and a bare item line otherwise. Every line
        /// ends up with the position number and the closing's cash register id.
        /// </summary>
        private static ATransactionLine Position2TransactionLine(ARegistrationReceiptPosition pPosition, TransactionLineList pResult, VatDefinitions pVatDef,
            CashPointClosing pBelongsToCpc)
        {
            ATransactionLine line = null;
            // Stays null for positions that are not ATaxablePosition, unless the payin/payout
            // branch builds it. The final block writes this value into any business case, so it
            // decides the line's per-VAT amounts.
            AmountsPerVatID amountsPerVatID = null;

            if (pPosition is ATaxablePosition)
            {
                amountsPerVatID = Taxrates2AmountsPerVatID(((ATaxablePosition)pPosition).
                    Taxrates, pVatDef);
            }
            
            // Sale line: the same per-VAT amounts object is attached both to the item as base
            // amounts and to the business case.
            if (pPosition is ATaxableItemPosition)
            {
                ATaxableItemPosition itemPosition = pPosition as ATaxableItemPosition;
                BusinessCase bcItemSale = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);

                ItemLine itemLine = new ItemLine();
                itemLine.business_case = bcItemSale;
                // in_house is the inverse of TaxSwitched. A position with TaxSwitched true is
                // marked as not in-house.
                itemLine.in_house = !itemPosition.TaxSwitched;
                itemLine.text = itemPosition.PositionText;
                itemLine.item = Item2TaxonomieItem(itemPosition.Item, itemPosition.Multiplier, itemPosition.UnitPrice);
                itemLine.item.base_amounts_per_vat_id = amountsPerVatID;
                bcItemSale.amounts_per_vat_id = amountsPerVatID;

                line = itemLine;
            }

            else if (pPosition is ChargeDiscountPosition)
            {
                // Amount below zero gives Rabatt, while zero or above gives Aufschlag (see
                // GetChargeDiscountBcType).
                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(GetChargeDiscountBcType
                    (pPosition as ChargeDiscountPosition));

                if (amountsPerVatID != null)
                {
                    bc.amounts_per_vat_id = amountsPerVatID;
                }

                TypeLine typeLine = new TypeLine()
                {
                    business_case = bc,
                    text = pPosition.PositionText,
                    in_house = true
                };

                line = typeLine;
            }

            else if (pPosition is ACancelPosition)
            {
                ACancelPosition cancelPosition = pPosition as ACancelPosition;
                BusinessCase bcCancel = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);
                bcCancel.amounts_per_vat_id = amountsPerVatID;

                ItemLine cancelLine = new ItemLine()
                {
                    business_case = bcCancel,
                    in_house = !cancelPosition.TaxSwitched,
                    text = cancelPosition.PositionText
                };

                // Only instant and row cancellations get item data. It comes from the first
                // taxable item position found among the cancelled positions, searched with the
                // true flag passed to GetPositionsByType.
                if ((pPosition is InstantCancelPosition) || (pPosition is RowCancelPosition))
                {
                    RegistrationReceiptPositionList positions = cancelPosition.
                        CanceledPositions.
                        GetPositionsByType(typeof(ATaxableItemPosition), true);

                    if ((positions != null) && (positions.Count >= 1))
                    {
                        ATaxableItemPosition canceledPosition = positions[0] as ATaxableItemPosition;

                        if (canceledPosition != null)
                        {
                            // The cancelled item is booked as quantity -1 at the negated cancel
                            // amount. An Amount of 4.50 gives quantity -1 and price_per_unit
                            // -4.50.
                            cancelLine.item = Item2TaxonomieItem(canceledPosition.
                            Item, -1, cancelPosition.Amount * -1);
                        }
                    }
                }

                line = cancelLine;
            }

            else if (pPosition is PayinPayoutPosition)
            {
                // Payin/payout lines are untaxed. The sign of Amount picks the business case, and
                // the amount is booked once under the untaxable VAT ID.
                PayinPayoutPosition payInPayoutPosition = pPosition as PayinPayoutPosition;

                line = new TypeLine();
                BusinessCase bcPP;

                // Example: Amount -50 gives Auszahlung with excl_vat and incl_vat both -50. An
                // Amount of 0 counts as Einzahlung.
                if (payInPayoutPosition.Amount < 0)
                {
                    bcPP = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Auszahlung);
                }
                else
                {
                    bcPP = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Einzahlung);
                }

                line.business_case = bcPP;
                line.text = pPosition.PositionText;

                long untaxableID = pVatDef.GetUntaxableID();

                VatAmount vaPP = new VatAmount()
                {
                    excl_vat = payInPayoutPosition.Amount,
                    incl_vat = payInPayoutPosition.Amount,
                    id = untaxableID
                };

                // Replaces the amounts variable rather than the business case directly. The final
                // block below then copies it onto bcPP.
                amountsPerVatID = new AmountsPerVatID()
                {
                    vaPP
                };
            }
            else if (pPosition is TipPosition)
            {
                // Tip lines use the TrinkgeldAN business case with the position's tax-based
                // amounts, which stay null if the tip is not a taxable position.
                line = new TypeLine();
                TipPosition tipPos = pPosition as TipPosition;

                line.business_case = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.TrinkgeldAN);
                line.business_case.amounts_per_vat_id = amountsPerVatID;
                line.text = tipPos.PositionText;
            }
            else
            {
                // Fallback for any other position type: an item line with text only, no business
                // case and no item.
                line = new ItemLine
                {
                    text = pPosition.PositionText
                };
            }

            // Applied to every branch. The position number becomes the line number.
            line.LineNumberAsLong = pPosition.PositionNumber;
            // Lines with a business case get the position class name as case name. The amounts set
            // here override any assignment made inside the branches above.
            if (line.business_case != null)
            {
                line.business_case.name = pPosition.GetType().Name;
                line.business_case.amounts_per_vat_id = amountsPerVatID;
            }

            line.source_cash_register = new SourceCashregister();
            // Every line is tagged with the cash register of the owning closing, so all lines
            // share one source register id.
            var SourceCashregisterString = pBelongsToCpc.head.company.location.cash_register.id;
            line.source_cash_register.id = SourceCashregisterString;
            return line;
        }

        private static BusinessCase CreateBusinessCaseByBcTypeEnum(BCTypeEnum
            pChargeDiscount)
        {
            return new BusinessCase()
            {
                BcTypeEnum = pChargeDiscount
            };
        }

        /// <summary>
        /// Sign decides the case: -2 gives Rabatt, while 0 or 2 gives Aufschlag.
        /// </summary>
        private static BCTypeEnum GetChargeDiscountBcType(ChargeDiscountPosition
            pPosition)
        {
            if (pPosition.Amount < Decimal.Zero)
            {
                return BCTypeEnum.Rabatt;
            }
            else
            {
                return BCTypeEnum.Aufschlag;
            }
        }

        /// <summary>
        /// quantity_factor is always 1 and the item number comes from the item ID. Department items
        /// are the exception: their ID becomes the group ID and the item number is forced to 1.
        /// </summary>
        private static Item Item2TaxonomieItem(Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract.ATaxableItem pItem, decimal pMultiplier, decimal pPricePerUnit)
        {
            Item item = new Item()
            {
                quantity = pMultiplier,
                price_per_unit = pPricePerUnit,
                quantity_factor = 1M,
                ItemNumberAsLong = pItem.ID
            };

            if (pItem is Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department)
            {
                Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department department = pItem as
                    Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department;

                item.group_id = department.ID;
                item.group_name = department.Name;
                item.ItemNumberAsLong = 1L;
            }

            return item;
        }

        /// <summary>
        /// One VatAmount per tax rate in list order. A null list gives an empty, non-null
        /// AmountsPerVatID.
        /// </summary>
        private static AmountsPerVatID Taxrates2AmountsPerVatID(TaxrateList pTaxrates,
            VatDefinitions pVatDef)
        {
            AmountsPerVatID result = new AmountsPerVatID();

            if (pTaxrates != null)
            {
                foreach (RegistrationReceiptTaxRate tax in pTaxrates)
                {
                    VatAmount vatAmount = Taxrate2AmountD(tax, pVatDef);
                    result.Add(vatAmount);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies net, gross and tax amounts unchanged. The VAT ID is resolved from the rate
        /// through the VAT definitions, so every rate used must be known to them.
        /// </summary>
        private static VatAmount Taxrate2AmountD(RegistrationReceiptTaxRate pTax,
            VatDefinitions pVatDefinitions)
        {
            return new VatAmount()
            {
                excl_vat = pTax.NetAmount,
                incl_vat = pTax.GrossAmount,
                vat = pTax.TaxAmount,
                id = pVatDefinitions.GetIDByRate(pTax.Rate)
            };
        }

        /// <summary>
        /// Builds the head shared by all transaction kinds from the receipt header.
        /// CreateTransactionFromReceipts may later overwrite the transaction type set here.
        /// </summary>
        public static TransactionHead ReceiptHeader2TransactionHead(AReceipt pReceipt, CashPointClosing pBelongsToCpc)
        {
            ReceiptHeader header = pReceipt.Header;

            TransactionHead result = new TransactionHead()
            {
                TimeStampEndAsDateTime = header.DateTime,
                number = header.ReceiptNumber
            };

            // The sequence number is the receipt number itself, so both fields always match.
            result.sequence_number = result.number;

            // Only cancelable receipts set storno. For other receipts it keeps the TransactionHead
            // default.
            if (pReceipt is CancelableReceipt)
            {
                CancelableReceipt cReceipt = pReceipt as CancelableReceipt;
                result.storno = cReceipt.Canceled;
            }

            // notes holds the receipt's runtime class name, for example "ProformaInvoice".
            result.notes = pReceipt.GetType().Name;

            result.training = header.IsTrainingReceipt;

            result.TransactionTypeAsEnum = ReceiptTypeToTransactionType(pReceipt);

            // A null clerk still yields a User object, with id and name left unset.
            result.user = ClerkToUser(header.ClerkInfo);

            // Read without a null check. A closing lacking head, company, location or cash
            // register fails here for every receipt.
            var closingcashregisterstring = pBelongsToCpc.head.company.location.cash_register.id;
            result.closing_cash_register = new ClosingCashregister
            {
                id = closingcashregisterstring
            };
            return result;
        }

        private static User ClerkToUser(Clerk pClerk)
        {
            User result = new User();

            if (pClerk != null)
            {
                // The clerk ID is stored as text. The name is copied only when it is non-empty, so
                // an empty name leaves the user's name unset.
                result.id = pClerk.ClerkID.ToString();

                if (!string.IsNullOrEmpty(pClerk.ClerkName))
                {
                    result.name = pClerk.ClerkName;
                }
            }

            return result;
        }

        /// <summary>
        /// Direct registration receipts and table invoices count as Beleg, and every other receipt
        /// type as AVSonstige.
        /// </summary>
        private static TransactionType ReceiptTypeToTransactionType(AReceipt pReceipt)
        {
            if (pReceipt is DirectRegistrationReceipt || pReceipt is TableInvoice)
            {
                return TransactionType.Beleg;
            }
            return TransactionType.AVSonstige;
        }

        #endregion
    }
}
