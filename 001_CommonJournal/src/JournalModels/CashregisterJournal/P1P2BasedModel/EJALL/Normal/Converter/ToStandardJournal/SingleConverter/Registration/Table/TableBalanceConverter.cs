/*
 * Converts one receipt header and its records into a table balance receipt, and turns it into a
 * TableBalanceChangedReceipt when the records contain any position changes. The records are walked
 * once, in order. Table number, old and new balance, taxes, payments and log-message links are
 * written onto the receipt, while PLU sales, voids, charge/discounts and returns are collected in
 * a local list. After the loop, a non-empty list causes a new TableBalanceChangedReceipt to be
 * built from the gathered fields. Callers therefore get either type through the
 * TableBalanceReceipt return type.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Taxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.PaymentRelated;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Payment;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.ImportExportResult;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.PaymentRelated;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Table
{
    /// <summary>
    /// Enthält Funktionen um Buchungsbelege des Typs "Tischänderung" aus einem EJAll Journal in die standardisierte Journaldatenstruktur zu konvertieren.
    /// </summary>
    public static class TableBalanceConverter
    {
        /// <summary>
        /// Records come from Value. The declared return type is TableBalanceReceipt, but the
        /// runtime type shows whether any position changed.
        /// </summary>
        public static TableBalanceReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            // Positions is created here and never filled by the loop, so it is empty in both
            // possible results. ReceiptPayment is created without an Elements list.
            TableBalanceReceipt actReceipt = new TableBalanceReceipt()
            {
                Taxes = new TaxrateList(),
                ReceiptPayment = new ReceiptPayment(),
                Positions = new RegistrationReceiptPositionList(),
            };

            var receiptNumber = pHeaderContent.Key;
            if (receiptNumber != null && receiptNumber.GetReceiptNumber() == 23)
            {
                Console.WriteLine();
            }

            // Position records collect in this local list until the loop ends. The list also
            // serves as the reference for voids and charge/discounts, which see every position
            // appended before them.
            RegistrationReceiptPositionList changedList = new RegistrationReceiptPositionList();
            // With a null body the loop is skipped, changedList stays empty, and the plain receipt
            // with default values is returned.
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord actRecord in pHeaderContent.Value)
                {
                    // Records without a classification or content are skipped without affecting
                    // the others.
                    if (actRecord != null && actRecord.Classification != null && actRecord.Content != null)
                    {
                        RecordClassification actRecordClassification = actRecord.Classification;
                        // At most one branch runs per record. BalanceChanged, GuestCheck, SubSum
                        // and any type not listed change nothing.
                        if (actRecordClassification.ContentType == P2ContentType.TableNumber)
                        {
                            actReceipt.TableNumber = actRecord.Content.GetContentAsLong(0);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.OldBalance)
                        {
                            actReceipt.OldBalance = actRecord.Content.GetContentAsDecimal(0);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.BalanceChanged)
                        {
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.NewBalance)
                        {
                            // NewBalance, cash payment and credit payment all write Balance, so
                            // the last such record wins. For example, a NewBalance of 35.00
                            // followed by a cash payment of 30.00 gives a Balance of 30.00.
                            actReceipt.Balance = actRecord.Content.GetContentAsDecimal(0);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.GuestCheck)
                        {
                            //guest check is not supported in Import/Export
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.SubSum)
                        {
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.Plu)
                        {
                            //PluPosition("IST")
                            PluPosition tmpPluPosition = EjAllPositionConverter.Record2PluPosition(actRecord);
                            // The PLU conversion needs no reference list. The position just
                            // extends changedList, and that alone is enough to make the result a
                            // changed-balance receipt.
                            changedList.Add(tmpPluPosition);

                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PluVoid)
                        {
                            //RowCancelPosition("SOLL")
                            RowCancelPosition tmpRowCancelPosition = EjAllPositionConverter.Record2CanceledPluPosition(actRecord, changedList);
                            // The void is converted against changedList as it stands before this
                            // record, and is then appended itself.
                            changedList.Add(tmpRowCancelPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, changedList);
                            // The four charge/discount kinds share the same converter and
                            // reference list. Each result is appended after its conversion, so it
                            // is not in its own reference.
                            changedList.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PercentualChargeDiscountOnSum)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, changedList);
                            changedList.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, changedList);
                            changedList.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, changedList);
                            changedList.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.Return)
                        {
                            ReturnPosition tmpReturnPosition = EjAllPositionConverter.Record2ReturnPosition(actRecord);
                            // Returns are converted from the record alone and, like every position
                            // kind, raise changedList above zero.
                            changedList.Add(tmpReturnPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.TaxRate)
                        {
                            var tmpRegistrationReceiptTaxRate = ReceiptTaxesConverter.Convert(actRecord);
                            // Tax records go to AddOrAggregateByTaxID on the Taxes list built in
                            // the initializer, whichever receipt type is returned later.
                            actReceipt.Taxes.AddOrAggregateByTaxID(tmpRegistrationReceiptTaxRate);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.CashPayment)
                        {
                            // Only the payment amount is kept, as Balance; the element itself is
                            // not stored in ReceiptPayment. A null conversion result leaves
                            // Balance unchanged.
                            var payment = PaymentElementConverter.Convert(actRecord.Content, CashFlowType.Cash);
                            if (payment != null)
                            {
                                actReceipt.Balance = payment.Amount;
                            }
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.CreditPayment)
                        {
                            // Handled the same way as cash, except for the CashFlowType given to
                            // the converter.
                            var payment = PaymentElementConverter.Convert(actRecord.Content, CashFlowType.Credit);
                            if (payment != null)
                            {
                                actReceipt.Balance = payment.Amount;
                            }
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.LogMessageLink)
                        {
                            // The BsiLog and its link list are created on the first log-message
                            // link, and later links are appended to the same list.
                            if (actReceipt.Security == null)
                            {
                                actReceipt.Security = new BsiLog();
                            }
                            if ((actReceipt.Security as BsiLog).LogMessageLinkList == null)
                            {
                                (actReceipt.Security as BsiLog).LogMessageLinkList = new CytaNex.IF.LogMessageLink.LogMessageLinkList();
                            }
                            (actReceipt.Security as BsiLog).LogMessageLinkList.Add(EJALLSecurityConverter.Record2LogMessageLink(actRecord));
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.GuestCheck)
                        {
                            //guest check is not supported in Import/Export
                        }
                    }
                }
            }

            // Any position record, even a single void, makes the count positive; one PLU record
            // gives a Count of 1 and switches the result to TableBalanceChangedReceipt. Only the
            // fields listed in the initializer carry over from the first receipt, and anything
            // else set on it is dropped.
            if (changedList.Count > 0)
            {
                //create balanceChanged Receipt if something was changed in the table
                actReceipt = new TableBalanceChangedReceipt()
                {
                    OldBalance = actReceipt.OldBalance,
                    Positions = actReceipt.Positions,
                    Taxes = actReceipt.Taxes,
                    Balance = actReceipt.Balance,
                    ReceiptPayment = actReceipt.ReceiptPayment,
                    TableNumber = actReceipt.TableNumber,
                    ChangedPositions = changedList,
                    Security = actReceipt.Security,

                };
            }

            // The returned object is the plain receipt when changedList is empty and the
            // changed-balance receipt otherwise.
            return actReceipt;
        }
    }
}
