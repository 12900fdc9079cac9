/*
 * Turns a list of receipts into the transactions of one cash point closing, producing one
 * transaction per receipt in input order. CreateTransactionFromReceipts builds each head with
 * ReceiptHeader2TransactionHead, then picks a transaction type from the receipt's runtime class
 * and fills the data block. Lines come from PositionList2Lines and Position2TransactionLine, tax
 * amounts from Taxrates2AmountsPerVatID and Taxrate2AmountD, and payments from
 * PaymentToPaymentTypes. The VatDefinitions passed in turn tax rates into VAT ids, and the
 * closing's cash register is shared by every head and line.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.CashpointClosing;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Security;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.GeneralExceptions;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using ISO = Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._0._9_Insika.Transactions
{
    /// <summary>
    /// Stateless mapper: every call builds new objects from its arguments, so calls on different
    /// receipt lists do not affect each other.
    /// </summary>
    public static class TransactionConverter
    {
        #region ---Methods---
        /// <summary>
        /// Null pReceipts gives an empty collection. Otherwise pBelongsToCPC and its
        /// head.company.location.cash_register chain must be non-null. Every receipt yields exactly
        /// one transaction, even a report or one whose data is later dropped.
        /// </summary>
        public static Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Transactions CreateTransactionFromReceipts(ReceiptList pReceipts, VatDefinitions pVatDefinitions, CashPointClosing pBelongsToCPC)
        {
            Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Transactions result = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Transactions();

            if (pReceipts != null)
            {
                // Read once and reused for the head's closing_cash_register and for every line's
                // source_cash_register.
                var vReceiptCashRegister = pBelongsToCPC.head.company.location.cash_register;

                foreach (var vReceipt in pReceipts)
                {
                    // The head already carries the type from ReceiptTypeToTransactionType. The
                    // branches below may overwrite it, and receipts that match none of them keep
                    // it.
                    var vTransaction = new Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Transaction(pBelongsToCPC)
                    {
                        head = ReceiptHeader2TransactionHead(vReceipt, vReceiptCashRegister),
                        data = new TransactionData()
                    };

                    // The branches are tested in order, so a receipt that is a TaxableReceipt
                    // never reaches the AReport or PayinPayoutReceipt branches.
                    if (vReceipt is TaxableReceipt)
                    {
                        var vTaxableReceipt = vReceipt as TaxableReceipt;

                        if (vTaxableReceipt is ATableReceipt)
                        {
                            var vTableReceipt = vTaxableReceipt as ATableReceipt;

                            // For table number 12 this gives "Table# 12", which becomes the first
                            // allocation group.
                            string vTableName = "Table# " + vTableReceipt.TableNumber;

                            // The header conversion does not create allocation_groups, so the list
                            // is made here before the first Add.
                            if (vTransaction.head.allocation_groups == null)
                            {
                                vTransaction.head.allocation_groups = new List<string>();
                            }

                            vTransaction.head.allocation_groups.Add(vTableName);

                            // A table receipt that is none of these three subtypes keeps its
                            // header type, which ReceiptTypeToTransactionType sets to Rechnung for
                            // TableInvoice and to AndereVorgänge otherwise.
                            if (vReceipt is ProformaInvoice)
                            {
                                vTransaction.head.TransactionTypeAsEnum = TransactionType.Zwischenrechnung;
                            }
                            else if (vReceipt is TableBalanceChangedReceipt)
                            {
                                vTransaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;
                            }
                            else if (vReceipt is ATablePositionTransferReceipt)
                            {
                                var vTablePositionTransfer = vReceipt as ATablePositionTransferReceipt;
                                vTransaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;
                                // A transfer from table 3 to table 7 ends with three groups:
                                // "Table# 3", "table# 3" and " -> table#7".
                                vTableName = "table# " + vTablePositionTransfer.TableNumber;
                                string vTransferToTableName = " -> table#" + vTablePositionTransfer.TargetTable;
                                vTransaction.head.allocation_groups.Add(vTableName);
                                vTransaction.head.allocation_groups.Add(vTransferToTableName);
                            }
                        }
                        else
                        {
                            // Non-table taxable receipts are always typed Rechnung, whatever the
                            // header conversion chose.
                            vTransaction.head.TransactionTypeAsEnum = TransactionType.Rechnung;
                        }

                        // Security is mapped only when it is an InsikaTransactionSecurityElement;
                        // any other security type leaves the transaction without a security block.
                        // The operator comes from the header's clerk and stays unset when there
                        // is no clerk.
                        if (vTaxableReceipt.Security != null)
                        {
                            var vInsikaSecurityElement = vTaxableReceipt.Security as InsikaTransactionSecurityElement;

                            if (vInsikaSecurityElement != null)
                            {
                                vTransaction.security = new TransactionSecurity()
                                {
                                    tim_operator = vTaxableReceipt.Header.ClerkInfo != null
                                        ? vTaxableReceipt.Header.ClerkInfo.ClerkName
                                        : null,
                                    tim_seq_no_transaction = vInsikaSecurityElement.SequenceNumber,
                                    tim_signatur = vInsikaSecurityElement.Signature.SignatureAsHexadecimalString,
                                    TypeAsEnum = vInsikaSecurityElement.Type,
                                    tim_hash_transaction_items =
                                        vInsikaSecurityElement.InsikaDebugInformation.GetInfoByType(
                                            InsikaDebugInfoType.PositionHash)
                                };
                                
                                // Taxpayer ids are set only when TIMInformation exists. The
                                // identification number is formatted with the invariant culture,
                                // so its text does not depend on the thread culture.
                                if (vInsikaSecurityElement.TIMInformation != null)
                                {
                                    var vTaxpayerInfo  = vInsikaSecurityElement.TIMInformation.TaxpayerInformation;
                                    vTransaction.security.tim_tp_id = vTaxpayerInfo.TIMTpID;
                                    vTransaction.security.tim_tp_id_no =
                                        vTaxpayerInfo.TIMIdentificationNumber.ToString(System.Globalization
                                            .CultureInfo.InvariantCulture);
                                }
                            }
                        }

                        // These lines are final for most taxable receipts, but a balance-changed
                        // receipt replaces them just below with its changed positions.
                        if (vTaxableReceipt.Positions != null)
                        {
                            vTransaction.data.lines =
                                PositionList2Lines(vTaxableReceipt.Positions, pVatDefinitions, vReceiptCashRegister);
                        }

                        // The three table-specific kinds keep their lines but strip taxes, and
                        // they never set amounts_per_vat_id, payment_types or
                        // full_amount_incl_vat.
                        if (vTaxableReceipt is TableBalanceChangedReceipt)
                        {
                            var vBalanceChangedReceipt = vTaxableReceipt as TableBalanceChangedReceipt;
                            vTransaction.data.lines =
                                PositionList2Lines(vBalanceChangedReceipt.ChangedPositions, pVatDefinitions, vReceiptCashRegister);
                            vTransaction.data.RemoveTaxes();
                        }
                        else if(vTaxableReceipt is ATablePositionTransferReceipt)
                        {
                            vTransaction.data.RemoveTaxes();
                        }
                        else if (vTaxableReceipt is ProformaInvoice)
                        {
                            vTransaction.data.RemoveTaxes();
                        }
                        else
                        {
                            // Taxrates2AmountsPerVatID accepts null and returns an empty list, so
                            // amounts are always set here, while the gross total is only set when
                            // Taxes exists.
                            vTransaction.data.amounts_per_vat_id = Taxrates2AmountsPerVatID(vTaxableReceipt.Taxes, pVatDefinitions);

                            if (vTaxableReceipt.Taxes != null)
                            {
                                vTransaction.data.full_amount_incl_vat = vTaxableReceipt.Taxes.GetTotalGrossAmount();
                            }

                            if (vTaxableReceipt.ReceiptPayment != null)
                            {
                                vTransaction.data.payment_types = PaymentToPaymentTypes(vTaxableReceipt.ReceiptPayment);
                            }
                        }
                    }
                    else if(vReceipt is AReport)
                    {
                        vTransaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;
                    }
                    else if (vReceipt is PayinPayoutReceipt)
                    {
                        var vPayinPayout = vReceipt as PayinPayoutReceipt;

                        // Payin/payout receipts are typed Rechnung. Their VAT amounts are
                        // aggregated from the converted lines, which carry the untaxable VAT id,
                        // not from receipt tax rates.
                        vTransaction.head.TransactionTypeAsEnum = TransactionType.Rechnung;

                        vTransaction.data.lines =
                            PositionList2Lines(vPayinPayout.Positions, pVatDefinitions, vReceiptCashRegister);
                        vTransaction.data.payment_types = PaymentToPaymentTypes(vPayinPayout.ReceiptPayment);
                        vTransaction.data.amounts_per_vat_id = vTransaction.data.lines.GetAggregatedTaxes();
                        // Positions must be non-null here because GetTotalAmount is called on it
                        // directly, although PositionList2Lines above would accept null.
                        var vAmount = vPayinPayout.Positions.GetTotalAmount(false);
                        vTransaction.data.full_amount_incl_vat = vAmount;
                    }

                    // A zero gross total drops the whole data block, so the transaction keeps only
                    // its head, and security if mapped. For example, a report never sets the
                    // total, and a receipt whose positions sum to 0.00 lands here too.
                    if (vTransaction.data.full_amount_incl_vat ==  decimal.Zero)
                    {
                        vTransaction.data = null;
                    }

                    // Runs after the data decision and uses the receipt's runtime class name, so
                    // it is recorded even when data was dropped.
                    vTransaction.AddSpecificTransactionType(vReceipt.GetType().Name);
                    result.Add(vTransaction);
                }
            }

            return result;
        }

        /// <summary>
        /// Null positions give an empty list. Every position adds one entry in input order, and a
        /// position of a type Position2TransactionLine does not map adds null.
        /// </summary>
        private static TransactionLineList PositionList2Lines(RegistrationReceiptPositionList pPositions, VatDefinitions pVatDef, Cashregister pRegister)
        {
            var result = new TransactionLineList();

            if (pPositions != null)
            {
                foreach (var vPosition in pPositions)
                {
                    var vLine = Position2TransactionLine(vPosition, result, pVatDef, pRegister);
                    result.Add(vLine);
                }
            }

            return result;
        }

        /// <summary>
        /// The type checks run in order and the first match wins. Unmatched positions return null
        /// and skip the shared finishing block at the end.
        /// </summary>
        private static ATransactionLine Position2TransactionLine(ARegistrationReceiptPosition pPosition, TransactionLineList pResult, VatDefinitions pVatDef, Cashregister pRegister)
        {
            ATransactionLine result = null;

            if (pPosition is ATaxableItemPosition)
            {
                #region Item Position

                // Standard taxable item
                var vItemPosition = pPosition as ATaxableItemPosition;

                // Ordinary item sales are booked as Umsatz.
                var vBusinessCase = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);
                // in_house is the inverse of TaxSwitched: a position with switched tax is marked
                // as not in-house.
                var vItem = new ItemLine()
                {
                    business_case = vBusinessCase,
                    amounts_per_vat_id = Taxrates2AmountsPerVatID(vItemPosition.Taxrates, pVatDef),
                    in_house = !vItemPosition.TaxSwitched,
                    storno = vItemPosition.IsCanceled,
                    text = vItemPosition.PositionText,
                    item = Item2TaxonomieItem(vItemPosition.Item, vItemPosition.Multiplier, vItemPosition.UnitPrice)
                };

                // The business case and the item's base amounts refer to the same AmountsPerVatID
                // instance as the line, so a later change to one shows in all three.
                vBusinessCase.amounts_per_vat_id = vItem.amounts_per_vat_id;
                vItem.item.base_amounts_per_vat_id = vItem.amounts_per_vat_id;

                result = vItem;

                #endregion
            }
            else if (pPosition is ChargeDiscountPosition)
            {
                #region ChargeDiscountPosition
                // Rabatt / Aufschlag
                var vChargeDiscount = pPosition as ChargeDiscountPosition;

                // The sign of the amount decides the case: -2.00 gives Rabatt, while 0.00 or +2.00
                // gives Aufschlag.
                var vBusinessCase = CreateBusinessCaseByBcTypeEnum(GetChargeDiscountBcTypeEnumByPosition( pPosition as ChargeDiscountPosition));

                result = new TypeLine()
                {
                    business_case = vBusinessCase,
                    text = pPosition.PositionText,
                    amounts_per_vat_id = Taxrates2AmountsPerVatID(vChargeDiscount.Taxrates, pVatDef),
                    in_house = true,
                    storno = vChargeDiscount.IsCanceled
                };
                #endregion
            }
            else if(pPosition is ACancelPosition)
            {
                #region CancelPosition
                var vCancelPosition = pPosition as ACancelPosition;

                var vBusinessCase = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);

                result = new TypeLine()
                {
                    business_case = vBusinessCase,
                    amounts_per_vat_id = Taxrates2AmountsPerVatID(vCancelPosition.Taxrates, pVatDef),
                    in_house = !vCancelPosition.TaxSwitched,
                    storno = vCancelPosition.IsCanceled,
                    text = vCancelPosition.PositionText
                };
                // Forced to true after the initializer, so a cancel position is always storno
                // regardless of its IsCanceled value.
                result.storno = true;
                #endregion
            }
            else if(pPosition is PayinPayoutPosition)
            {
                #region PayinPayout
                var vPayinPayoutPosition = pPosition as PayinPayoutPosition;
                result = new TypeLine();

                BusinessCase vBusinessCase = null;
                // Amount -50.00 gives Auszahlung, and 0.00 or 20.00 gives Einzahlung.
                if(vPayinPayoutPosition.Amount < decimal.Zero)
                {
                    vBusinessCase = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Auszahlung);
                }
                else
                {
                    vBusinessCase = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Einzahlung);
                }

                result.business_case = vBusinessCase;
                result.text = pPosition.PositionText;
                // Payin/payout lines carry a single VatAmount with the untaxable id and the signed
                // amount as gross. No vat or net value is set.
                var vUntaxableID = pVatDef.GetUntaxableID();
                var vAmount = new VatAmount()
                {
                    incl_vat = vPayinPayoutPosition.Amount,
                    id = vUntaxableID
                };
                result.amounts_per_vat_id = new AmountsPerVatID() {vAmount};
                #endregion
            }
            else if(pPosition is TipPosition)
            {
                #region TipPosition
                // Tips get their amounts from their tax rates but leave in_house and storno at
                // their defaults.
                result = new TypeLine();
                var vTip = pPosition as TipPosition;
                result.business_case = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.TrinkgeldAN);
                result.text = vTip.PositionText;
                result.amounts_per_vat_id = Taxrates2AmountsPerVatID(vTip.Taxrates, pVatDef);
                #endregion
            }

            if (result != null)
            {
                // Shared by every mapped type: the business case name becomes the position's class
                // name, and its amounts are re-linked to the line's final list.
                result.business_case.name = pPosition.GetType().Name;
                result.business_case.amounts_per_vat_id = result.amounts_per_vat_id;

                result.LineNumberAsLong = pPosition.PositionNumber;

                result.source_cash_register = Register2SourceCashregister(pRegister);
            }

            return result;
        }

        /// <summary>
        /// Null payment or null Elements gives an empty list, and then the drawback is not recorded
        /// at all. Null elements are skipped.
        /// </summary>
        private static PaymentTypes PaymentToPaymentTypes(ReceiptPayment pReceiptPayment)
        {
            var result = new PaymentTypes();

            if (pReceiptPayment != null && pReceiptPayment.Elements != null)
            {
                // Running drawback value. For example, with elements card 30 and cash 50 and a
                // drawback of 10, the cash entry becomes 60 and the value drops to zero, so later
                // cash entries stay unchanged.
                decimal vDrawback = pReceiptPayment.Drawback;
                foreach (var vPaymentElement in pReceiptPayment.Elements)
                {
                    if (vPaymentElement != null)
                    {
                        var vPaymentName = vPaymentElement.IndividualPaymentTypeName;
                        // The payment type is derived only from the element's individual name, and
                        // that name is also stored on the entry.
                        var vPaymentType = Name2PaymentTypeConverter.ConvertName2PaymentType(vPaymentName);

                        var vPaymentType_ = new PaymentType()
                        {
                            amount = vPaymentElement.Amount,
                            CurrencyCodeEnum = ISO.CurrencyCode.EUR,
                            TypeAsEnum = vPaymentType,
                            name = vPaymentName
                        };

                        // The drawback is added to the first cash element only.
                        if (vPaymentType_.TypeAsEnum == PaymentTypeEnum.Bar)
                        {
                            vPaymentType_.amount += vDrawback;
                            vDrawback = decimal.Zero;
                        }

                        if (vPaymentElement is ForeignCurrencyPaymentElement)
                        {
                            // The foreign currency entry takes the currency's name instead of the
                            // payment name and uses currency code Unknown instead of EUR.
                            var vForeignCurr = vPaymentElement as ForeignCurrencyPaymentElement;
                            // The foreign currency element replaces the copy built above and keeps
                            // its type and amount, which includes the drawback only if it was
                            // applied there.
                            vPaymentType_ = new ForeignCurrencyPaymentType(vPaymentType_)
                            {
                                amount = vPaymentType_.amount,
                                foreign_amount = vForeignCurr.ValueForeignCurrency,
                                name = vForeignCurr.Currency.Name,
                                CurrencyCodeEnum = ISO.CurrencyCode.Unknown
                            };
                        }

                        result.Add(vPaymentType_);
                    }
                }

                // If no cash-typed element absorbed the drawback, a separate entry named "Bar"
                // carries it. For example, card 30 with a drawback of 10 yields card 30 plus Bar
                // 10.
                if (vDrawback != decimal.Zero && !result.TypeExists(PaymentTypeEnum.Bar))
                {
                    var vPaymentType = new PaymentType()
                    {
                        amount = vDrawback,
                        CurrencyCodeEnum = ISO.CurrencyCode.EUR,
                        TypeAsEnum = PaymentTypeEnum.Bar,
                        name = "Bar"
                    };
                    result.Add(vPaymentType);
                }
            }

            return result;
        }

        /// <summary>
        /// pRegister must be non-null. Only its id is copied, into a new object for each line.
        /// </summary>
        private static SourceCashregister Register2SourceCashregister(Cashregister pRegister)
        {
            return new SourceCashregister()
            {
                id = pRegister.id
            };
        }

        /// <summary>
        /// Every business case created here gets purchaser_agency_id 1, whatever its type.
        /// </summary>
        private static BusinessCase CreateBusinessCaseByBcTypeEnum(BCTypeEnum pChargeDiscount)
        {
            return new BusinessCase()
            {
                BcTypeEnum = pChargeDiscount,
                purchaser_agency_id = 1
            };
        }

        private static BCTypeEnum GetChargeDiscountBcTypeEnumByPosition(ChargeDiscountPosition pPosition)
        {
            if (pPosition.Amount < decimal.Zero)
            {
                return BCTypeEnum.Rabatt;
            }
            else
            {
                return BCTypeEnum.Aufschlag;
            }
        }

        /// <summary>
        /// The multiplier becomes the quantity with a quantity factor of 1. The unit is stored as
        /// its enum name only when it is not None.
        /// </summary>
        private static Item Item2TaxonomieItem(ATaxableItem pItem, decimal pMultiplier, decimal pPricePerUnit)
        {
            var result = new Item()
            {
                quantity = pMultiplier,
                price_per_unit = pPricePerUnit,
                quantity_factor = decimal.One,
                name = pItem.Name,
                ItemNumberAsLong = pItem.ID,
                group_id = pItem.BelongsToGroupID,
                group_name = pItem.BelongsToGroupName
            };

            if (pItem.ItemUnit != ISO.ItemUnits.None)
            {
                result.quantity_measure = pItem.ItemUnit.ToString();
            }

            // Department positions replace the item identity: the department supplies the group,
            // the name becomes "Standard-Plu" and the item number becomes 1.
            if (pItem is Department)
            {
                var vDepartment = pItem as Department;
                result.group_id = vDepartment.ID;
                result.group_name = vDepartment.Name;
                result.name = "Standard-Plu";
                result.ItemNumberAsLong = 1L;
            }

            return result;
        }

        /// <summary>
        /// Null rates give an empty list, otherwise one VatAmount per rate in list order.
        /// </summary>
        private static AmountsPerVatID Taxrates2AmountsPerVatID(TaxrateList pTaxrates, VatDefinitions pVatDef)
        {
            var result = new AmountsPerVatID();

            if (pTaxrates != null)
            {
                foreach (var vTax in pTaxrates)
                {
                    var v = Taxrate2AmountD(vTax, pVatDef);

                    result.Add(v);
                }
            }

            return result;
        }

        /// <summary>
        /// The VAT id comes from looking up the rate in pVatDefinitions. vat is always filled, but
        /// only one of incl_vat and excl_vat is, depending on the calculation mode.
        /// </summary>
        private static VatAmount Taxrate2AmountD(RegistrationReceiptTaxRate pTax, VatDefinitions pVatDefinitions)
        {
            var result = new VatAmount()
            {
                vat = pTax.TaxAmount,
                id = pVatDefinitions.GetIDByRate(pTax.Rate)
            };

            // In inclusive mode, gross 11.90 with tax 1.90 gives incl_vat 11.90 and vat 1.90 with
            // excl_vat unset. Any other mode fills excl_vat from the net amount instead.
            if (pTax.TaxCalculationMode == TaxCalculationMode.InclusiveTax)
            {
                result.incl_vat = pTax.GrossAmount;
            }
            else
            {
                result.excl_vat = pTax.NetAmount;
            }

            return result;
        }

        /// <summary>
        /// Public so heads can be built on their own. pReceipt.Header and pRegister must be
        /// non-null, and allocation groups and security are left for the caller.
        /// </summary>
        public static TransactionHead ReceiptHeader2TransactionHead(AReceipt pReceipt, Cashregister pRegister)
        {
            var vHeader = pReceipt.Header;

            var result = new TransactionHead()
            {
                TimeStampEndAsDateTime = vHeader.DateTime,
                number = vHeader.ReceiptNumber
            };
            // The sequence number copies the receipt number, so both fields always match.
            result.sequence_number = result.number;

            // Only cancelable receipts can carry storno. For all others it stays at its default.
            if (pReceipt is CancelableReceipt)
            {
                var vCancelReceipt = pReceipt as CancelableReceipt;
                result.storno = vCancelReceipt.Canceled;
            }

            result.description = pReceipt.GetType().Name;
            result.training = vHeader.IsTrainingReceipt;
            result.TransactionTypeAsEnum = ReceiptTypeToTransactionType(pReceipt);

            result.user = ClerkToUser(vHeader.ClerkInfo);

            result.closing_cash_register = new ClosingCashregister()
            {
                id = pRegister.id
            };

            return result;
        }

        /// <summary>
        /// A null clerk gives an empty User. The id is the ClerkID text, and the name is set only
        /// when non-empty.
        /// </summary>
        private static User ClerkToUser(Clerk pClerk)
        {
            var result = new User();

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
        /// Only direct registration receipts and table invoices become Rechnung here.
        /// CreateTransactionFromReceipts may still overwrite the result for other receipt kinds.
        /// </summary>
        private static TransactionType ReceiptTypeToTransactionType(AReceipt pReceipt)
        {
            if ((pReceipt is DirectRegistrationReceipt) || (pReceipt is TableInvoice))
            {
                return TransactionType.Rechnung;
            }
            else
            {
                return TransactionType.AndereVorgänge;
            }
        }
        #endregion
    }
}
