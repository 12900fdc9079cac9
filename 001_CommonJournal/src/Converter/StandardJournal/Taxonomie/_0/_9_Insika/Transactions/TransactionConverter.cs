/*
 * Converts the receipts of one cash point closing into taxonomy transactions, one transaction per
 * receipt, in input order. CreateTransactionFromReceipts builds each head from the receipt header.
 * It then chooses the transaction type, allocation groups, security data, lines, VAT amounts and
 * payment types from the receipt's runtime class. Positions become lines through
 * PositionList2Lines and Position2TransactionLine. Tax rates become VAT amounts whose ids are
 * looked up in the VAT definitions, and payment elements become payment types, with the drawback
 * folded into cash. The only thing shared across calls is the cash register read from the
 * closing's head, and heads and lines refer to it by id.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika.Receipt;
using Common_Journal.JournalModels.General.Security.InsikaSpecific;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Head;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.Security;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Move;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line.PayItem;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;

namespace Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika.Transactions
{
    /// <summary>
    /// Holds no state; each method works only on its arguments and returns newly built model
    /// objects.
    /// </summary>
    public static class TransactionConverter
    {
        /// <summary>
        /// Returns an empty Transactions when pReceipts is null. Otherwise it returns one
        /// Transaction per receipt, including receipts of classes that match no branch below; those
        /// keep the type set by ReceiptHeader2TransactionHead. pVatDefinitions supplies the VAT id
        /// for every line and amount built here.
        /// </summary>
        public static JournalModels.Taxonomie._0._BELREVAN.Transaction.Transactions CreateTransactionFromReceipts(ReceiptList pReceipts, VatDefinitions pVatDefinitions, CashPointClosing pBelongsToCPC)
        {
            JournalModels.Taxonomie._0._BELREVAN.Transaction.Transactions result = new JournalModels.Taxonomie._0._BELREVAN.Transaction.Transactions();

            if (pReceipts != null)
            {
                // This is read only once receipts exist, so pBelongsToCPC and its head, company
                // and location must be set whenever pReceipts is non-null. The register's id is
                // carried into each head and each converted line.
                Cashregister register = pBelongsToCPC.head.company.location.cash_register;

                foreach (AReceipt receipt in pReceipts)
                {
                    // The head already carries a default type from ReceiptTypeToTransactionType;
                    // the branches below may overwrite it.
                    Transaction transaction = new Transaction(pBelongsToCPC)
                                                  {head = ReceiptHeader2TransactionHead(receipt, register), data = new JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.TransactionData()};

                    if (receipt is TaxableReceipt)
                    {
                        TaxableReceipt taxableReceipt = receipt as TaxableReceipt;

                        if (taxableReceipt is ATableReceipt)
                        {
                            ATableReceipt table = taxableReceipt as ATableReceipt;

                            // Every table receipt gets a "Table# " group with its number. The list
                            // is created only when missing, so groups already on the head are
                            // kept.
                            string tableGroup = "Table# " + table.TableNumber;

                            if (transaction.head.allocation_groups == null)
                            {
                                transaction.head.allocation_groups = new List<string>();
                            }

                            transaction.head.allocation_groups.Add(tableGroup);

                            // Only these three table subclasses change the type. Any other table
                            // receipt keeps the head's default, which is Rechnung for a
                            // TableInvoice and AndereVorgänge otherwise.
                            if (receipt is ProformaInvoice)
                            {
                                transaction.head.TransactionTypeAsEnum = TransactionType.Zwischenrechnung;
                            }
                            else if (receipt is TableBalanceChangedReceipt)
                            {
                                transaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;
                            }
                            else if (receipt is ATablePositionTransferReceipt)
                            {
                                var transferReceipt = receipt as ATablePositionTransferReceipt;
                                transaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;

                                // A transfer ends up with three groups: the one added above plus
                                // source and target. For example, moving from table 3 to table 7
                                // gives "Table# 3", "table# 3" and " -> table#7".
                                string group1 = "table# " + transferReceipt.TableNumber;
                                string group2 = " -> table#" + transferReceipt.TargetTable;

                                transaction.head.allocation_groups.Add(group1);
                                transaction.head.allocation_groups.Add(group2);
                            }
                        }
                        else
                        {
                            // Taxable receipts that are not table receipts are always exported as
                            // Rechnung, overriding the head's default.
                            transaction.head.TransactionTypeAsEnum = TransactionType.Rechnung;
                        }

                        // A security element of any other class is ignored, and
                        // transaction.security stays unset.
                        if (taxableReceipt.Security != null)
                        {
                            Common_Journal.JournalModels.General.Security.InsikaSpecific.InsikaTransactionSecurityElement security =
                                taxableReceipt.Security
                                as InsikaTransactionSecurityElement;

                            if (security != null)
                            {
                                // This needs Signature and InsikaDebugInformation to be non-null
                                // whenever a security element of this type is present; the
                                // operator stays unset when there is no clerk.
                                transaction.security = new TransactionSecurity()
                                                           {
                                                               tim_operator = taxableReceipt.Header.ClerkInfo != null ? taxableReceipt.Header.ClerkInfo.ClerkName : null,
                                                               tim_seq_no_transaction = security.SequenceNumber,
                                                               tim_signatur = security.Signature.SignatureAsHexadecimalString,
                                                               TypeAsEnum = security.Type,
                                                               tim_hash_transaction_items =
                                                                   security.InsikaDebugInformation.GetInfoByType(
                                                                       InsikaDebugInfoType.PositionHash)
                                                           };

                                if (security.TIMInformation != null)
                                {
                                    TimTaxpayerInformation tpInfo = security.TIMInformation.TaxpayerInformation;
                                    transaction.security.tim_tp_id = tpInfo.TIMTpID;
                                    // The identification number is formatted with the invariant
                                    // culture, so the exported text does not depend on the
                                    // machine's regional settings.
                                    transaction.security.tim_tp_id_no = tpInfo.TIMIdentificationNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
                                }
                            }
                        }

                        // A null position list leaves data.lines unset here; a non-null list is
                        // converted with the same VAT definitions and register.
                        if (taxableReceipt.Positions != null)
                        {
                            transaction.data.lines = PositionList2Lines(taxableReceipt.Positions, 
                                                                        pVatDefinitions, 
                                                                        register);
                        }

                        // A balance change replaces the lines just built with only its changed
                        // positions. The three table cases below call RemoveTaxes and get no VAT
                        // amounts, total or payment types assigned in this method.
                        if (taxableReceipt is TableBalanceChangedReceipt)
                        {
                            TableBalanceChangedReceipt table = taxableReceipt as TableBalanceChangedReceipt;
                            transaction.data.lines = PositionList2Lines(table.ChangedPositions, 
                                                                        pVatDefinitions,
                                                                        register);

                            transaction.data.RemoveTaxes();
                        }
                        else if (taxableReceipt is ATablePositionTransferReceipt)
                        {
                            transaction.data.RemoveTaxes();
                        }
                        else if (taxableReceipt is ProformaInvoice)
                        {
                            transaction.data.RemoveTaxes();
                        }
                        else
                        {
                            // Final receipts take their VAT amounts from the receipt-level tax
                            // list, which yields an empty list when Taxes is null. The gross total
                            // and payment types are set only when their sources exist.
                            transaction.data.amounts_per_vat_id =
                                Taxrates2AmountsPerVatID(taxableReceipt.Taxes, pVatDefinitions);

                            if (taxableReceipt.Taxes != null)
                            {
                                transaction.data.full_amount_incl_vat =
                                    taxableReceipt.Taxes.GetTotalGrossAmount();
                            }

                            if (taxableReceipt.ReceiptPayment != null)
                            {
                                transaction.data.payment_types =
                                    PaymentToPaymentTypes(taxableReceipt.ReceiptPayment);
                            }
                        }
                    }
                    else if (receipt is AReport)
                    {
                        transaction.head.TransactionTypeAsEnum = TransactionType.AndereVorgänge;
                    }
                    else if (receipt is PayinPayoutReceipt)
                    {
                        // Pay-in/pay-out receipts are exported as Rechnung. Their VAT amounts are
                        // aggregated from the converted lines rather than from a receipt tax list.
                        // Positions must be non-null here, because GetTotalAmount is called on it
                        // directly.
                        PayinPayoutReceipt payReceipt = receipt as PayinPayoutReceipt;
                        transaction.head.TransactionTypeAsEnum = TransactionType.Rechnung;
                        transaction.data.lines = PositionList2Lines(payReceipt.Positions,
                                                                    pVatDefinitions,
                                                                    register);
                        transaction.data.payment_types =
                            PaymentToPaymentTypes(payReceipt.ReceiptPayment);

                        transaction.data.amounts_per_vat_id =
                            transaction.data.lines.GetAggregatedTaxes();

                        decimal amount = payReceipt.Positions.GetTotalAmount(false);
                        transaction.data.full_amount_incl_vat = amount;
                    }

                    // A zero total drops the whole data object, lines and payment types included.
                    // Branches that never assign full_amount_incl_vat in this method, such as
                    // reports and the three table cases, lose their data whenever a new
                    // TransactionData starts at zero.
                    if (transaction.data.full_amount_incl_vat == 0)
                    {
                        transaction.data = null;
                    }

                    // This runs after the data check, so the receipt's class name is recorded even
                    // when the data was dropped.
                    transaction.AddSpecificTransactionType(receipt.GetType().Name);
                    result.Add(transaction);
                }
            }

            return result;
        }

        /// <summary>
        /// Keeps input order, and a null list gives an empty list rather than null.
        /// Position2TransactionLine returns null for position classes it does not handle, and that
        /// null is added as an entry in the same place.
        /// </summary>
        private static TransactionLineList PositionList2Lines(RegistrationReceiptPositionList pPositions, 
                                                              VatDefinitions pVatDef,
                                                              Cashregister pRegister)
        {
            TransactionLineList result = new TransactionLineList();

            if (pPositions != null)
            {
                foreach (ARegistrationReceiptPosition pos in pPositions)
                {
                    ATransactionLine line = Position2TransactionLine(pos, result, pVatDef,pRegister);
                    result.Add(line);
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the line kind from the position's runtime class, in the order of the checks
        /// below, and returns null when none matches. Item positions become ItemLines. Charges,
        /// discounts, cancellations, pay-ins/pay-outs and tips become TypeLines, each with a
        /// business case type chosen per class.
        /// </summary>
        private static ATransactionLine Position2TransactionLine(ARegistrationReceiptPosition pPosition, 
                                                                 TransactionLineList pResult, 
                                                                 VatDefinitions pVatDef, 
                                                                 Cashregister pRegister)
        {
            ATransactionLine result = null;

            if (pPosition is ATaxableItemPosition)
            {
                ATaxableItemPosition positionTaxable = pPosition as ATaxableItemPosition;

                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);

                // in_house is the negation of TaxSwitched, so a tax-switched item is exported as
                // not in house. The item takes its quantity and unit price from the position, not
                // from the item itself.
                ItemLine itemLine = new ItemLine()
                                    {
                                        business_case = bc,
                                        amounts_per_vat_id = Taxrates2AmountsPerVatID(positionTaxable.Taxrates, pVatDef),
                                        in_house = !positionTaxable.TaxSwitched,
                                        storno = positionTaxable.IsCanceled,
                                        text = positionTaxable.PositionText,
                                        item = Item2TaxonomieItem(positionTaxable.Item, positionTaxable.Multiplier, positionTaxable.UnitPrice)
                                    };

                // The line's VAT amounts are assigned to the business case and also to the item as
                // its base amounts.
                bc.amounts_per_vat_id = itemLine.amounts_per_vat_id;
                itemLine.item.base_amounts_per_vat_id = itemLine.amounts_per_vat_id;

                result = itemLine;
            }
            else if (pPosition is ChargeDiscountPosition)
            {
                ChargeDiscountPosition position = pPosition as ChargeDiscountPosition;
                
                // A negative Amount gives Rabatt; zero or positive gives Aufschlag. Lines of this
                // kind are always exported as in house.
                BCTypeEnum typeEnum = GetChargeDiscountBcTypeEnumByPosition(pPosition as ChargeDiscountPosition);
                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(typeEnum);

                result = new TypeLine()
                         {
                             business_case = bc,
                             text = pPosition.PositionText,
                             amounts_per_vat_id = Taxrates2AmountsPerVatID(position.Taxrates, pVatDef),
                             in_house = true,
                             storno = position.IsCanceled
                         };
            }
            else if (pPosition is ACancelPosition)
            {
                ACancelPosition cancel = pPosition as ACancelPosition;

                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Umsatz);

                result = new TypeLine()
                         {
                             business_case = bc,
                             amounts_per_vat_id = Taxrates2AmountsPerVatID(cancel.Taxrates, pVatDef),
                             in_house = !cancel.TaxSwitched,
                             storno = cancel.IsCanceled,
                             text = cancel.PositionText
                         };

                // storno is forced to true after the initializer, so for cancel lines the
                // IsCanceled value assigned above never survives.
                result.storno = true;
            }
            else if (pPosition is PayinPayoutPosition)
            {
                PayinPayoutPosition payInPayOut = pPosition as PayinPayoutPosition;
                result = new TypeLine();

                BusinessCase bc = null;
                // Negative amounts are pay-outs, and everything else, zero included, is a pay-in.
                // For example, -50 gives Auszahlung with a single VAT entry whose incl_vat is -50.
                if (payInPayOut.Amount < 0)
                {
                    bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Auszahlung);

                }
                else
                {
                    bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.Einzahlung);
                }

                result.business_case = bc;
                result.text = pPosition.PositionText;

                
                // Pay-ins and pay-outs carry no tax rates, so their single VAT entry uses the
                // untaxable id from the definitions and keeps the signed amount.
                long vatid = pVatDef.GetUntaxableID();
                VatAmount vatAmount = new VatAmount()
                                      {
                                          incl_vat = payInPayOut.Amount,
                                          id = vatid
                                      };

                result.amounts_per_vat_id = new AmountsPerVatID(){vatAmount};
            }
            else if (pPosition is TipPosition)
            {
                result = new TypeLine();

                TipPosition position = pPosition as TipPosition;

                // Tips use TrinkgeldAN and take their VAT amounts from the position's tax rates.
                // Unlike the other kinds, they set neither in_house nor storno.
                BusinessCase bc = CreateBusinessCaseByBcTypeEnum(BCTypeEnum.TrinkgeldAN);

                result.business_case = bc;

                result.text = position.PositionText;
                result.amounts_per_vat_id = Taxrates2AmountsPerVatID(position.Taxrates, pVatDef);
            }

            // Common finishing step for every matched kind. The business case is named after the
            // position class and given the line's VAT amounts; for item lines this assigns the
            // same value they already had. Each line gets its own SourceCashregister and the
            // position's number as its line number.
            if (result != null)
            {
                result.business_case.name = pPosition.GetType().Name;
                result.business_case.amounts_per_vat_id = result.amounts_per_vat_id;

                result.LineNumberAsLong = pPosition.PositionNumber;
                result.source_cash_register = Register2SourceCashregister(pRegister);
            }

            return result;
        }

        /// <summary>
        /// Returns an empty list for a null payment or a null element list, and null elements are
        /// skipped. Each element's type is derived from its individual name by
        /// Name2PaymentTypeConverter, and the currency is EUR unless the element is a foreign
        /// currency element.
        /// </summary>
        private static PaymentTypes PaymentToPaymentTypes(ReceiptPayment pReceiptPayment)
        {
            PaymentTypes result = new PaymentTypes();

            if (pReceiptPayment != null && pReceiptPayment.Elements != null)
            {
                // A local copy of the drawback that is cleared once it has been applied, so later
                // elements and the check after the loop see zero.
                decimal drawback = pReceiptPayment.Drawback;

                foreach (PaymentElement element in pReceiptPayment.Elements)
                {
                    if (element != null)
                    {
                        string name = element.IndividualPaymentTypeName;

                        PaymentTypeEnum typeEnum = Name2PaymentTypeConverter.ConvertName2PaymentType(name);
                        PaymentType paymentType = new PaymentType()
                                                  {
                                                      amount = element.Amount,
                                                      CurrencyCodeEnum = CurrencyCode.EUR,
                                                      TypeAsEnum = typeEnum,
                                                      name = name
                                                  };

                        // The drawback is added only once, to the first cash element. For example,
                        // an element of 20 with a drawback of 5 is exported as 25.
                        if (paymentType.TypeAsEnum == PaymentTypeEnum.Bar)
                        {
                            paymentType.amount += drawback;
                            drawback = 0;
                        }

                        if (element is ForeignCurrencyPaymentElement)
                        {
                            ForeignCurrencyPaymentElement foreignCurrencyElement = element as ForeignCurrencyPaymentElement;
                            
                            // This replaces the payment type built above and keeps its amount,
                            // which includes the drawback only if it was applied there; its
                            // name becomes the currency name and its currency code becomes Unknown.
                            paymentType = new ForeignCurrencyPaymentType(paymentType)
                                          {
                                              amount = paymentType.amount,
                                              foreign_amount = foreignCurrencyElement.ValueForeignCurrency,
                                              name = foreignCurrencyElement.Currency.Name,
                                              CurrencyCodeEnum = CurrencyCode.Unknown
                                          };
                        }

                        result.Add(paymentType);
                    }
                }

                // A drawback that is still left because no element converted to Bar becomes its
                // own Bar entry. For example, a single card element of 30 with a drawback of 5
                // yields card 30 plus Bar 5.
                if (drawback != 0 &&
                    !result.TypeExists(PaymentTypeEnum.Bar))
                {
                    PaymentType paymentType = new PaymentType()
                                              {
                                                  amount = drawback,
                                                  CurrencyCodeEnum = CurrencyCode.EUR,
                                                  TypeAsEnum = PaymentTypeEnum.Bar,
                                                  name = "Bar"
                                              };

                    result.Add(paymentType);
                }
            }

            return result;
        }

        /// <summary>
        /// Creates a new object on each call, so every line holds its own instance carrying only
        /// the register id.
        /// </summary>
        private static SourceCashregister Register2SourceCashregister(Cashregister pRegister)
        {
            SourceCashregister result = new SourceCashregister()
                                        {
                                            id = pRegister.id
                                        };

            return result;
        }

        /// <summary>
        /// Every business case built here gets purchaser_agency_id 1. The parameter can take any
        /// BCTypeEnum value and is used for all line kinds.
        /// </summary>
        private static BusinessCase CreateBusinessCaseByBcTypeEnum(BCTypeEnum pChargeDiscount)
        {
            BusinessCase result = new BusinessCase()
                                  {
                                      BcTypeEnum = pChargeDiscount,
                                      purchaser_agency_id = 1
                                  };

            return result;
        }

        private static BCTypeEnum GetChargeDiscountBcTypeEnumByPosition(ChargeDiscountPosition pPosition)
        {
            if (pPosition.Amount < 0)
            {
                return BCTypeEnum.Rabatt;
            }

            return BCTypeEnum.Aufschlag;
        }

        /// <summary>
        /// quantity_factor is always 1, and the group id and name come from the item's group unless
        /// the item is a department.
        /// </summary>
        private static Item Item2TaxonomieItem(ATaxableItem pItem, decimal pMultiplier, decimal pPricePerUnit)
        {
            Item result = new Item()
                          {
                              quantity = pMultiplier,
                              price_per_unit = pPricePerUnit,
                              quantity_factor = 1,
                              name = pItem.Name,
                              ItemNumberAsLong = pItem.ID,
                              group_id = pItem.BelongsToGroupID,
                              group_name = pItem.BelongsToGroupName
                          };

            // The measure is the enum member's name, for example ItemUnit.Kg gives "Kg";
            // ItemUnit.None leaves the measure unset.
            if (pItem.ItemUnit != ItemUnit.None)
            {
                result.quantity_measure = pItem.ItemUnit.ToString();
            }

            // A department sold as an item is exported as a generic item. Its own id and name
            // become the group, and the item name and number are replaced by "Standard-Plu" and 1,
            // overwriting the values set above.
            if (pItem is Department)
            {
                Department dep = pItem as Department;

                result.group_id = dep.ID;
                result.group_name = dep.Name;

                result.name = "Standard-Plu";
                result.ItemNumberAsLong = 1L;
            }

            return result;
        }

        /// <summary>
        /// Produces one VatAmount per tax rate, in list order; a null list gives an empty list.
        /// </summary>
        private static AmountsPerVatID Taxrates2AmountsPerVatID(TaxrateList pTaxrates, VatDefinitions pVatDef)
        {
            AmountsPerVatID result = new AmountsPerVatID();

            if (pTaxrates != null)
            {
                foreach (RegistrationReceiptTaxRate taxrate in pTaxrates)
                {
                    var amountD = Taxrate2AmountD(taxrate, pVatDef);
                    result.Add(amountD);
                }
            }

            return result;
        }

        private static VatAmount Taxrate2AmountD(RegistrationReceiptTaxRate pTax, 
                                                                     VatDefinitions pVatDefinitions)
        {
            // vat and id are always set, but only one of incl_vat and excl_vat is, depending on
            // the calculation mode. For example, an inclusive rate with a gross of 11.90 and a tax
            // of 1.90 fills incl_vat with 11.90 and leaves excl_vat unset. Any other mode fills
            // excl_vat from the net amount instead.
            VatAmount result = new VatAmount()
                               {
                                   vat = pTax.TaxAmount,
                                   id = pVatDefinitions.GetIDByRate(pTax.Rate)
                               };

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
        /// Builds the head used for every receipt kind; the transaction type set here is only a
        /// default that CreateTransactionFromReceipts may overwrite. pReceipt.Header and pRegister
        /// must be non-null, because both are read directly.
        /// </summary>
        public static TransactionHead ReceiptHeader2TransactionHead(AReceipt pReceipt, Cashregister pRegister)                                                           
        {
            ReceiptHeader header = pReceipt.Header;

            TransactionHead result = new TransactionHead()
                                     {
                                         TimeStampStartAsDateTime = header.StartDateTime,
                                         TimeStampEndAsDateTime = header.EndDateTime,
                                         number = header.ReceiptNumber
                                     };

            // The sequence number is the receipt number; for example, receipt 42 gives number and
            // sequence_number 42.
            result.sequence_number = result.number;

            if (pReceipt is CancelableReceipt)
            {
                CancelableReceipt cancelableReceipt = pReceipt as CancelableReceipt;

                // storno is set only for cancelable receipts; other receipts leave it at the new
                // head's value.
                result.storno = cancelableReceipt.Canceled;
            }

            // The description is the receipt's runtime class name, the same text that
            // CreateTransactionFromReceipts also passes to AddSpecificTransactionType.
            result.description = pReceipt.GetType().Name;
            result.training = header.IsTrainingReceipt;

            result.TransactionTypeAsEnum = ReceiptTypeToTransactionType(pReceipt);

            result.user = ClerkToUser(header.ClerkInfo);
            result.closing_cash_register = new ClosingCashregister() {id = pRegister.id};

            return result;
        }

        /// <summary>
        /// A null clerk gives a User with neither id nor name. A null or empty clerk name leaves
        /// name unset, while the id is still filled from ClerkID.
        /// </summary>
        private static User ClerkToUser(JournalModels.General.Clerk pClerk)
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
        /// Only DirectRegistrationReceipt and TableInvoice are Rechnung here. Every other receipt
        /// defaults to AndereVorgänge, including pay-in/pay-out and non-table taxable receipts,
        /// which the caller then sets to Rechnung.
        /// </summary>
        private static TransactionType ReceiptTypeToTransactionType(AReceipt pReceipt)
        {
            if (pReceipt is DirectRegistrationReceipt ||
                pReceipt is TableInvoice)
            {
                return TransactionType.Rechnung;
            }

            return TransactionType.AndereVorgänge;
        }
    }
}
