/*
 * Converts a list of journal receipts into tax-taxonomy transactions, one transaction per receipt
 * and in input order, for a given cash point closing. CreateTransactionFromReceipts builds each
 * transaction's head through ReceiptHeader2TransactionHead and then branches on the receipt's
 * runtime class to fill security, line and amount data. Positions become transaction lines through
 * PositionList2Lines and Position2TransactionLine, tax rates become per-VAT-ID amounts, and
 * payments become payment types. The closing passed in is shared by every step, because each head
 * and each line reads its cash register id from it.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.StandardJournal.Taxonomie._1._0.General;
using Common_Journal.Helper;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Taxonomie.Current;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.General;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Taxonomie.Current.Security;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Head;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Security;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Service;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.Taxonomie2CSV;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Temp.ClosingDataHolder;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace Common_Journal.Converter.StandardJournal.Taxonomie._1._0.Transactions
{
    /// <summary>
    /// Stateless conversion helpers: every method builds new taxonomy objects from its arguments,
    /// and nothing is kept between calls.
    /// </summary>
    public static class TransactionConverter
    {
        #region conversion

        /// <summary>
        /// Returns an empty collection when pReceipts is null. pBelongsToCPC must carry a full
        /// head.company.location.cash_register chain, because the head and every line read the
        /// register id from it.
        /// </summary>
        public static Common_Journal.JournalModels.Taxonomie.Current.Transaction.Transactions CreateTransactionFromReceipts(ReceiptList pReceipts, VatDefinitions pVatDefinitions, CashPointClosing pBelongsToCPC)
        {
            Common_Journal.JournalModels.Taxonomie.Current.Transaction.Transactions result = new Common_Journal.JournalModels.Taxonomie.Current.Transaction.Transactions();

            if (pReceipts != null)
            {
                foreach (AReceipt r in pReceipts)
                {
                    // The head already holds a transaction type from ReceiptTypeToTransactionType,
                    // and the branches below may overwrite it. Table receipts outside the three
                    // subclasses keep that first value, so a TableInvoice stays Beleg.
                    Transaction t = new Transaction(pBelongsToCPC)
                    {
                        head = ReceiptHeader2TransactionHead(r, pBelongsToCPC),
                        data = new TransactionData()
                    };
                    // Receipts that are not taxable, not reports and not pay-in/pay-out receipts
                    // keep an empty TransactionData, with only the head and the specific type
                    // filled.
                    if (r is TaxableReceipt)
                    {
                        TaxableReceipt tr = r as TaxableReceipt;
                        if (tr is ATableReceipt)
                        {
                            ATableReceipt atr = tr as ATableReceipt;

                            string allocString = "Table# " + atr.TableNumber;
                            // The head may come without an allocation list, so one is created
                            // before the table tag is added.
                            if (t.head.allocation_groups == null)
                            {
                                t.head.allocation_groups = new List<string>();
                            }
                            t.head.allocation_groups.Add(allocString);
                            if (r is ProformaInvoice)
                            {
                                t.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                            }
                            else if (r is TableBalanceChangedReceipt)
                            {
                                t.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                            }
                            else if (r is ATablePositionTransferReceipt)
                            {
                                ATablePositionTransferReceipt apt = r as ATablePositionTransferReceipt;
                                t.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                                string alloc1String = "table# " + apt.TableNumber;
                                string alloc2String = " -> table#" + apt.TargetTable;
                                t.head.allocation_groups.Add(alloc1String);
                                t.head.allocation_groups.Add(alloc2String);
                            }
                        }
                        else
                        {
                            t.head.TransactionTypeAsEnum = TransactionType.Beleg;
                        }

                        if (tr.Security != null)
                        {
                            // Security data is only converted when the receipt carries an Insika
                            // element. Any other kind of security element leaves t.security unset.
                            InsikaTransactionSecurityElement ise = tr.Security as InsikaTransactionSecurityElement;
                            if (ise != null)
                            {
                                // The debug info holds the position hash as a hexadecimal string,
                                // and the taxonomy field takes it as Base64, so it is converted
                                // before it is stored.
                                string positionHash = ise.InsikaDebugInformation.GetInfoByType(InsikaDebugInfoType.PositionHash);
                                positionHash = ConvertHelper.HexadecimalStringToBase64String(positionHash);
                                t.security = new TransactionSecurity
                                {
                                    operator_field = OperatorField.name,
                                    tim_seq_no_transaction = ise.SequenceNumber,
                                    tim_signature = ise.Signature.ToBase64String(),
                                    TypeAsEnum = GeneralSecurityType2TaxoSecurityType(ise.Type),
                                    tim_hash_transaction_items = positionHash                                    
                                };
                                // Taxpayer ID fields are optional. They are only filled when TIM
                                // information is present, so without it the security element has
                                // no tim_tp_id.
                                if(ise.TIMInformation != null)
                                {
                                    TimTaxpayerInformation tpi = ise.TIMInformation.TaxpayerInformation;
                                    t.security.tim_tp_id = tpi.TIMTpID;
                                    t.security.tim_tp_id_no = (int) tpi.TIMIdentificationNumber;
                                }
                            }                            
                        }
                        if (tr.Positions != null)
                        {
                            t.data.lines = PositionList2Lines(tr.Positions, pVatDefinitions, pBelongsToCPC);
                        }
                        if (tr is TableBalanceChangedReceipt) //TableBalanceChangedReceipt
                        {
                            TableBalanceChangedReceipt tbcr = (TableBalanceChangedReceipt)tr;
                            t.data.lines = PositionList2Lines(tbcr.ChangedPositions, pVatDefinitions, pBelongsToCPC);
                            // Balance changes, position transfers and proforma invoices drop their
                            // tax data, and they get no VAT totals, full amount or payment types.
                            // Only the final branch below fills these.
                            t.data.RemoveTaxes();
                        }
                        else if (tr is ATablePositionTransferReceipt)
                        {
                            t.data.RemoveTaxes();
                        }
                        else if (tr is ProformaInvoice)
                        {
                            t.data.RemoveTaxes();
                        }
                        else
                        {
                            // VAT amounts are set even when Taxes is null, in which case the list
                            // is empty. The gross total and the payments are only set when their
                            // sources exist.
                            t.data.amounts_per_vat_id = Taxrates2AmountsPerVatID(tr.Taxes, pVatDefinitions);
                            if (tr.Taxes != null)
                            {
                                t.data.full_amount_incl_vat = tr.Taxes.GetTotalGrossAmount();
                            }
                            if (tr.ReceiptPayment != null)
                            {
                                t.data.payment_types = PaymentToPaymentTypes(tr.ReceiptPayment);
                            }
                        }
                    }
                    else if (r is AReport)
                    {
                        // Reports contribute only a head. Their data stays empty apart from the
                        // type name added below.
                        t.head.TransactionTypeAsEnum = TransactionType.AVSonstige;
                    }
                    else if (r is PayinPayoutReceipt)
                    {
                        PayinPayoutReceipt ppr = r as PayinPayoutReceipt;
                        t.head.TransactionTypeAsEnum = TransactionType.Beleg;
                        t.data.lines = PositionList2Lines(ppr.Positions, pVatDefinitions, pBelongsToCPC);
                        t.data.payment_types = PaymentToPaymentTypes(ppr.ReceiptPayment);
                        t.data.amounts_per_vat_id = t.data.lines.GetAggregatedTaxes(); 
                        // The full amount is the position total with the false argument passed to
                        // GetTotalAmount. It is not taken from a tax list, because these receipts
                        // have none here.
                        decimal amount = ppr.Positions.GetTotalAmount(false);
                        t.data.full_amount_incl_vat = amount;
                    }
                    // Records the receipt's runtime class name, such as "ProformaInvoice", on the
                    // transaction, alongside the same name that the head stores in notes.
                    t.AddSpecificTransactionType(r.GetType().Name);
                    result.Add(t);
                }
            }
            return result;
        }

        #region specific element conversion

        /// <summary>
        /// Maps the journal's security type onto the taxonomy's. TIM becomes insika, Other throws
        /// NotSupportedException, and any other value throws ArgumentOutOfRangeException, so a
        /// receipt with such security aborts the whole conversion.
        /// </summary>
        private static SecurityType GeneralSecurityType2TaxoSecurityType(Common_Journal.JournalModels.General.Security.SecurityType type)
        {
            switch (type)
            {
                case Common_Journal.JournalModels.General.Security.SecurityType.TIM:
                    return SecurityType.insika;
                case Common_Journal.JournalModels.General.Security.SecurityType.Other:
                    throw new NotSupportedException();
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Builds a one-entry VAT list under the untaxable ID with equal gross and net, and the vat
        /// field left unset. For 12.00 it gives incl_vat 12.00 and excl_vat 12.00.
        /// </summary>
        private static AmountsPerVatID CreateUntaxableAmount(decimal pTotalAmount, VatDefinitions pDef)
        {
            AmountsPerVatID result = new AmountsPerVatID();
            VatAmount vat = new VatAmount()
            {
                id = pDef.GetUntaxableID(),
                incl_vat = pTotalAmount,
                excl_vat = pTotalAmount
            };
            result.Add(vat);
            return result;
        }

        /// <summary>
        /// Returns an empty list for null positions. The list under construction is passed into
        /// Position2TransactionLine before each line is added, so that method sees only the earlier
        /// lines.
        /// </summary>
        private static TransactionLineList PositionList2Lines(RegistrationReceiptPositionList pPositions, VatDefinitions pVatDef, CashPointClosing pBelongsToCpc)
        {
            TransactionLineList result = new TransactionLineList();

            if (pPositions != null)
            {
                foreach (ARegistrationReceiptPosition trp in pPositions)
                {
                    ATransactionLine t = Position2TransactionLine(trp, result, pVatDef, pBelongsToCpc);
                    result.Add(t);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an empty PaymentTypes when the payment or its elements are null. Null elements
        /// are skipped, so they add no entry.
        /// </summary>
        private static PaymentTypes PaymentToPaymentTypes(ReceiptPayment pReceiptPayment)
        {
            PaymentTypes result = new PaymentTypes();
            if (pReceiptPayment != null)
            {
                if (pReceiptPayment.Elements != null)
                {
                    // Drawback is held in a local variable so it can be set to zero once used.
                    // That stops it being applied to a second cash line, and it tells the code
                    // after the loop whether it was applied.
                    decimal drawback = pReceiptPayment.Drawback;
                    foreach (PaymentElement pe in pReceiptPayment.Elements)
                    {
                        if (pe != null)
                        {
                            string type = pe.IndividualPaymentTypeName;
                            PaymentTypeEnum pt = Name2PaymentTypeConverter.ConvertName2PaymentType(type);
                            PaymentType p = new PaymentType
                                {
                                    amount = pe.Amount,
                                    CurrencyCodeEnum = CurrencyCode.EUR,
                                    TypeAsEnum = pt,
                                    name = type
                                };
                            if (p.TypeAsEnum == PaymentTypeEnum.Bar) //cash
                            {
                                // Drawback is added to the first cash line only, so cash shows the
                                // net amount kept. For example, 50 tendered with Drawback -7.50
                                // records 42.50.
                                p.amount += drawback;
                                drawback = 0m;
                            }

                            // Foreign-currency elements replace the built entry with a
                            // ForeignCurrencyPaymentType. The amount is kept, including any
                            // drawback added above, and the entry gets the foreign value, the
                            // currency's name and an Unknown currency code.
                            if (pe is ForeignCurrencyPaymentElement)
                            {
                                ForeignCurrencyPaymentElement fc = pe as ForeignCurrencyPaymentElement;
                                p = new ForeignCurrencyPaymentType(p)
                                    {
                                        amount = p.amount,
                                        foreign_amount = fc.ValueForeignCurrency,
                                        name = fc.Currency.Name,
                                        CurrencyCodeEnum = CurrencyCode.Unknown
                                    };
                            }
                            result.Add(p);
                        }
                    }
                    // A non-zero drawback left over means no element mapped to cash. A separate
                    // "Bar" entry holding the drawback alone is then added, if no cash type
                    // already exists.
                    if (drawback != 0m)
                    {
                        if (!result.TypeExists(PaymentTypeEnum.Bar))
                        {
                            PaymentType pt = new PaymentType
                                {
                                    amount = drawback,
                                    CurrencyCodeEnum = CurrencyCode.EUR,
                                    TypeAsEnum = PaymentTypeEnum.Bar,
                                    name = "Bar"
                                };
                            result.Add(pt);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds one line per position, with its kind and business case chosen by the position's
        /// class. The first matching branch wins, in the order item, charge/discount, cancel,
        /// pay-in/pay-out, tip, then a plain ItemLine. pResult is not read here.
        /// </summary>
        private static ATransactionLine Position2TransactionLine(ARegistrationReceiptPosition pPosition, TransactionLineList pResult, VatDefinitions pVatDef, CashPointClosing pBelongsToCpc)
        {
            ATransactionLine result = null;
            AmountsPerVatID aPerVat = null;

            if (pPosition is ATaxablePosition)
            {
                ATaxablePosition taxable = pPosition as ATaxablePosition;
                aPerVat = Taxrates2AmountsPerVatID(taxable.Taxrates, pVatDef);
            }
            if (pPosition is ATaxableItemPosition)
            {
                ATaxableItemPosition apos = pPosition as ATaxableItemPosition;
                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);
                // in_house is the inverse of TaxSwitched. A position with TaxSwitched false is
                // marked in-house.
                ItemLine l = new ItemLine
                    {
                        business_case = bc,
                        in_house = !apos.TaxSwitched,
                        text = apos.PositionText,
                        item = Item2TaxonomieItem(apos.Item, apos.Multiplier, apos.UnitPrice)
                    };
                // The item and the business case get the same AmountsPerVatID instance, so a later
                // change through one is seen through the other.
                l.item.base_amounts_per_vat_id = aPerVat;
                bc.amounts_per_vat_id = aPerVat;
                result = l;
            }
            else if (pPosition is ChargeDiscountPosition)
            {
                // Negative amounts become Rabatt, and zero or positive amounts become Aufschlag,
                // through GetChargeDiscountBcType.
                BCTypeEnum bcEnum = GetChargeDiscountBcType(pPosition as ChargeDiscountPosition);
                BusinessCase business_case = CreateBusinessCaseByBcTypeEnum(bcEnum);
                if (aPerVat != null)
                {
                    business_case.amounts_per_vat_id = aPerVat;
                }
                result = new TypeLine
                    {
                        business_case = business_case,
                        text = pPosition.PositionText,
                        in_house = true
                    };
            }
            else if (pPosition is ACancelPosition)
            {
                ACancelPosition rcp = pPosition as ACancelPosition;
                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);
                bc.amounts_per_vat_id = aPerVat;
                ItemLine l = new ItemLine
                    {
                        business_case = bc,
                        in_house = !rcp.TaxSwitched,
                        text = rcp.PositionText
                    };
                // Only instant and row cancels get an item, taken from the first taxable item
                // among the cancelled positions. Other cancel positions produce an ItemLine with
                // no item.
                if (pPosition is InstantCancelPosition || pPosition is RowCancelPosition)
                {
                    RegistrationReceiptPositionList rrpl = rcp.CanceledPositions.GetPositionsByType(typeof (ATaxableItemPosition), true);
                    if (rrpl != null)
                    {
                        if (rrpl.Count >= 1)
                        {
                            ATaxableItemPosition atip = rrpl[0] as ATaxableItemPosition;
                            if (atip != null)
                            {
                                // The cancel is shown as one negative unit priced at the negated
                                // cancel amount. An Amount of 3.50 gives quantity -1 and
                                // price_per_unit -3.50.
                                l.item = Item2TaxonomieItem(atip.Item, -1m, rcp.Amount*-1m);
                            }
                        }
                    }
                }                
                result = l;
            }
            else if (pPosition is PayinPayoutPosition)
            {
                PayinPayoutPosition ppp = pPosition as PayinPayoutPosition;
                result = new TypeLine();
                BusinessCase bc;
                // Negative amounts are payouts, and zero or positive amounts are pay-ins. The
                // amount is booked untaxed, so -20 gives Auszahlung with incl_vat and excl_vat
                // both -20.
                if (ppp.Amount < 0)
                {
                    bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Auszahlung);
                }
                else
                {
                    bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Einzahlung);
                }
                result.business_case = bc;
                result.text = pPosition.PositionText;
                long untaxableId = pVatDef.GetUntaxableID();
                VatAmount untaxableVatAmount = new VatAmount
                    {
                        excl_vat = ppp.Amount,
                        incl_vat = ppp.Amount,
                        id = untaxableId
                    };
                aPerVat = new AmountsPerVatID
                    {
                        untaxableVatAmount
                    };
            }
            else if (pPosition is TipPosition)
            {
                result = new TypeLine();
                TipPosition ppp = pPosition as TipPosition;
                result.business_case = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.TrinkgeldAN);
                result.business_case.amounts_per_vat_id = aPerVat;
                result.text = ppp.PositionText;             
            }
            else
            {
                result = new ItemLine
                {                    
                    text = pPosition.PositionText
                };
            }
            // Steps common to every line kind: the line number comes from the position number, and
            // the source register id comes from the closing.
            result.LineNumberAsLong = pPosition.PositionNumber;
            if(result.business_case != null)
            {
                // The business case name is overwritten with the position's class name, and its
                // VAT amounts with aPerVat. This happens after the branch-specific values, so
                // these are final.
                result.business_case.name = pPosition.GetType().Name;
                result.business_case.amounts_per_vat_id = aPerVat;
            }
            result.source_cash_register = new SourceCashregister();
            string id = pBelongsToCpc.head.company.location.cash_register.id;
            result.source_cash_register.id = id;
            return result;
        }


        /// <summary>
        /// Builds a BusinessCase with only its type set. The callers fill name and amounts
        /// afterwards.
        /// </summary>
        private static BusinessCase CreateBusinessCaseByBcTypeEnum(BCTypeEnum pChargeDiscount)
        {
            var item = new BusinessCase
                {
                    BcTypeEnum = pChargeDiscount
                };
            return item;
        }

        /// <summary>
        /// Zero counts as a surcharge, because only strictly negative amounts are discounts.
        /// </summary>
        private static BCTypeEnum GetChargeDiscountBcType(ChargeDiscountPosition pPosition)
        {
            if (pPosition.Amount < 0)
            {
                return BCTypeEnum.Rabatt;                
            }
            else
            {
                return BCTypeEnum.Aufschlag;                
            }
        }

        /// <summary>
        /// quantity_factor is fixed at 1. Department items are recorded as a group: the
        /// department's ID and name go into group_id and group_name, and the item number is
        /// replaced by 1.
        /// </summary>
        private static Item Item2TaxonomieItem(ATaxableItem pItem, decimal pMultiplier, decimal pPricePerUnit)
        {
            Item result = new Item
            {
                quantity = pMultiplier,
                price_per_unit = pPricePerUnit,
                quantity_factor = 1m,
                ItemNumberAsLong = pItem.ID
            };
            if (pItem is Department)
            {
                Department d = pItem as Department;
                result.group_id = d.ID;
                result.group_name = d.Name;
                result.ItemNumberAsLong = 1;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Returns an empty list for null rates, with one VatAmount per rate in list order.
        /// Duplicate rates are not merged.
        /// </summary>
        static AmountsPerVatID Taxrates2AmountsPerVatID(TaxrateList pTaxrates, VatDefinitions pVatDef)
        {
            var result = new AmountsPerVatID();
            if (pTaxrates != null)
            {
                foreach (RegistrationReceiptTaxRate tr in pTaxrates)
                {
                    VatAmount t = Taxrate2AmountD(tr, pVatDef);
                    result.Add(t);
                }
            }
            return result; 
        }
        /// <summary>
        /// Copies net, gross and tax as they are. Only the ID is derived, by looking the rate up in
        /// the VAT definitions.
        /// </summary>
        static VatAmount Taxrate2AmountD(RegistrationReceiptTaxRate pTax, VatDefinitions pVatDefinitions)
        {
            var result = new VatAmount
            {
                excl_vat = pTax.NetAmount,
                incl_vat = pTax.GrossAmount,
                vat = pTax.TaxAmount,
                id = pVatDefinitions.GetIDByRate(pTax.Rate)
            };
            return result;
        }

        #region transaction head conversion

        /// <summary>
        /// Builds the head shared by all receipt kinds. The transaction type set here is a default
        /// that CreateTransactionFromReceipts may overwrite.
        /// </summary>
        public static TransactionHead ReceiptHeader2TransactionHead(AReceipt pReceipt, CashPointClosing pBelongsToCpc)
        {
            ReceiptHeader rh = pReceipt.Header;
            TransactionHead result = new TransactionHead
            {
                TimeStampStartAsDateTime = rh.StartDateTime,
                TimeStampEndAsDateTime = rh.EndDateTime,
                number = rh.ReceiptNumber
            };
            // The sequence number is the receipt number itself, so both fields hold the same
            // value.
            result.sequence_number = result.number;
            // Only cancelable receipts set storno. For other receipts the field keeps its default.
            if (pReceipt is CancelableReceipt)
            {
                CancelableReceipt cr = pReceipt as CancelableReceipt;
                result.storno = cr.Canceled;
            }
            // notes holds the receipt's runtime class name, not any text from the receipt.
            result.notes = pReceipt.GetType().Name;
            result.training = rh.IsTrainingReceipt;
            result.TransactionTypeAsEnum = ReceiptTypeToTransactionType(pReceipt);
            result.user = ClerkToUser(rh.ClerkInfo);
            string id = pBelongsToCpc.head.company.location.cash_register.id;
            // The closing register id is the same one each line gets as its source register, both
            // read from the same closing.
            result.closing_cash_register = new ClosingCashregister
            {
                id = id
            };
            return result;
        }

        /// <summary>
        /// A null clerk gives a User with no fields set. The ID is the clerk ID's string form, and
        /// the name is copied only when it is non-empty.
        /// </summary>
        private static User ClerkToUser(Common_Journal.JournalModels.General.Clerk pClerk)
        {
            User result = new User();
            if (pClerk != null)
            {
                result.id = pClerk.ClerkID.ToString();
                if (!String.IsNullOrEmpty(pClerk.ClerkName))
                {
                    result.name = pClerk.ClerkName;
                }
            }           
            return result;
        }

        /// <summary>
        /// Direct registration receipts and table invoices are Beleg, and every other receipt class
        /// is AVSonstige.
        /// </summary>
        private static TransactionType ReceiptTypeToTransactionType(AReceipt pReceipt)
        {
            if (pReceipt is DirectRegistrationReceipt || pReceipt is TableInvoice)
            {
                return TransactionType.Beleg;
            }
            else
            {
                return TransactionType.AVSonstige;
            }
        }

        #endregion

        #endregion
    }
}
