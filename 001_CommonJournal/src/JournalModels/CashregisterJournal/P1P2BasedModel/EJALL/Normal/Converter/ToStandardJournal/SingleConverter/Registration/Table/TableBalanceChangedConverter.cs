/*
 * Builds a TableBalanceChangedReceipt from one receipt header and its P1P2 records by walking the
 * records once, in order, and branching on each record's content type. Table number and old
 * balance are copied straight from the record content. PLU sales, voided PLUs, charge/discounts
 * and returns are converted by EjAllPositionConverter and appended to ChangedPositions. Tax
 * records go through ReceiptTaxesConverter, payment records feed Balance, and log-message links
 * are gathered into a BsiLog. ChangedPositions is created on demand by
 * GetOrCreateChangedPositions, so record order decides what each converter sees as already
 * collected.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Taxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using System.Collections.Generic;
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.ImportExportResult;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Table
{
    /// <summary>
    /// Enthält Funktionen um Buchungsbelege des Typs "Tischänderung" aus einem EJAll Journal in die standardisierte Journaldatenstruktur zu konvertieren.
    /// </summary>
    public class TableBalanceChangedConverter
    {
        /// <summary>
        /// Only Value of the pair is read; Key is ignored. A new receipt is returned even when
        /// Value is null or holds no usable record, and then the lists stay empty while
        /// TableNumber, OldBalance and Balance keep their defaults.
        /// </summary>
        public static TableBalanceChangedReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            // Taxes and ReceiptPayment.Elements are created up front so that later branches can
            // add to them without null checks. ChangedPositions is left out here and is built on
            // first use.
            TableBalanceChangedReceipt actReceipt = new TableBalanceChangedReceipt()
            {
                Positions = new RegistrationReceiptPositionList(),
                Taxes = new TaxrateList(),
                ReceiptPayment = new ReceiptPayment()
                {
                    Elements = new PaymentElementList()
                },
            };
            // This replaces the list created in the initializer just above, so Positions always
            // starts empty. Nothing is ever added to it here; charge/discount records are
            // resolved against ChangedPositions.
            actReceipt.Positions = new RegistrationReceiptPositionList();
            // A null body is not an error: the loop is skipped and the empty receipt is returned.
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord actRecord in pHeaderContent.Value)
                {
                    // Records without a classification or content are skipped silently, so one
                    // malformed record does not stop the others from being read.
                    if (actRecord != null && actRecord.Classification != null && actRecord.Content != null)
                    {
                        RecordClassification actRecordClassification = actRecord.Classification;
                        // The branches test the content type in sequence and at most one runs per
                        // record. BalanceChanged, GuestCheck, SubSum and any type not listed leave
                        // the receipt unchanged.
                        if (actRecordClassification.ContentType == P2ContentType.TableNumber)
                        {
                            // Field 0 of the content is read as the table number, and a later
                            // TableNumber record overwrites an earlier one.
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
                            // Balance is written by NewBalance and by the cash and credit payment
                            // branches, so the last of these records in the list wins. For
                            // example, a NewBalance of 12.50 followed by a cash payment of 10.00
                            // leaves Balance at 10.00.
                            actReceipt.Balance = actRecord.Content.GetContentAsDecimal(0);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.GuestCheck)
                        {
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.SubSum)
                        {
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.Plu)
                        {
                            //PluPosition("IST")
                            PluPosition tmpPluPosition = EjAllPositionConverter.Record2PluPosition(actRecord);
                            // Plain PLU sales are converted without reference to other positions
                            // and then appended, which creates ChangedPositions if this is the
                            // first position record.
                            GetOrCreateChangedPositions(actReceipt).Add(tmpPluPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PluVoid)
                        {
                            //RowCancelPosition("SOLL")
                            RowCancelPosition tmpRowCancelPosition = EjAllPositionConverter.Record2CanceledPluPosition(actRecord, actReceipt.Positions);
                            GetOrCreateChangedPositions(actReceipt).Add(tmpRowCancelPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            // All four charge/discount kinds, percentual or absolute and on item
                            // or on sum, go through the same converter. That converter is handed
                            // the changed positions collected so far as its reference.
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, GetOrCreateChangedPositions(actReceipt));
                            // ChangedPositions can be dereferenced directly here because the
                            // GetOrCreateChangedPositions call in the argument above has already
                            // run and made sure the list exists. The new charge/discount is
                            // appended only after the converter has seen the list, so it is not
                            // part of its own reference.
                            actReceipt.ChangedPositions.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.PercentualChargeDiscountOnSum)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, GetOrCreateChangedPositions(actReceipt));
                            actReceipt.ChangedPositions.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, GetOrCreateChangedPositions(actReceipt));
                            actReceipt.ChangedPositions.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum)
                        {
                            ChargeDiscountPosition tmpChargeDiscountPosition = EjAllPositionConverter.Record2ChargeDiscount(actRecord, GetOrCreateChangedPositions(actReceipt));
                            actReceipt.ChangedPositions.Add(tmpChargeDiscountPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.Return)
                        {
                            // Returns are converted from the record alone, like PLU sales, and
                            // join the same ChangedPositions list.
                            ReturnPosition tmpReturnPosition = EjAllPositionConverter.Record2ReturnPosition(actRecord);
                            GetOrCreateChangedPositions(actReceipt).Add(tmpReturnPosition);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.TaxRate)
                        {
                            var tmpRegistrationReceiptTaxRate = ReceiptTaxesConverter.Convert(actRecord);
                            // Each tax record is converted on its own and then passed to
                            // AddOrAggregateByTaxID on the Taxes list built in the initializer, so
                            // this branch needs no null check.
                            actReceipt.Taxes.AddOrAggregateByTaxID(tmpRegistrationReceiptTaxRate);
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.CashPayment)
                        {
                            // A payment record contributes only its amount, which replaces
                            // Balance; no element is added to ReceiptPayment.Elements, which
                            // therefore stays empty in this method. A null result from the
                            // converter leaves Balance as it was.
                            var payment = PaymentElementConverter.Convert(actRecord.Content, CashFlowType.Cash);
                            if (payment != null)
                            {
                                actReceipt.Balance = payment.Amount;
                            }
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.CreditPayment)
                        {
                            // Credit payments are handled the same way as cash payments and differ
                            // only in the CashFlowType passed to the converter.
                            var payment = PaymentElementConverter.Convert(actRecord.Content, CashFlowType.Credit);
                            if (payment != null)
                            {
                                actReceipt.Balance = payment.Amount;
                            }
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.LogMessageLink)
                        {
                            // Security is only created when a log-message link appears, so a
                            // receipt without such records keeps its initial Security value.
                            if (actReceipt.Security == null)
                            {
                                actReceipt.Security = new BsiLog();
                            }
                            // The cast to BsiLog relies on Security holding a BsiLog, which the
                            // step above sets when Security was null.
                            if ((actReceipt.Security as BsiLog).LogMessageLinkList == null)
                            {
                                (actReceipt.Security as BsiLog).LogMessageLinkList = new CytaNex.IF.LogMessageLink.LogMessageLinkList();
                            }
                            (actReceipt.Security as BsiLog).LogMessageLinkList.Add(EJALLSecurityConverter.Record2LogMessageLink(actRecord));
                        }
                        else if (actRecordClassification.ContentType == P2ContentType.GuestCheck)
                        {
                        }
                    }
                }
            }
            // The receipt is returned as built. ChangedPositions is null when no position or
            // charge/discount record was present.
            return actReceipt;
        }

        /// <summary>
        /// ChangedPositions is created lazily by the first record that adds to it, so it stays null
        /// when no such record occurs.
        /// </summary>
        private static RegistrationReceiptPositionList GetOrCreateChangedPositions(TableBalanceChangedReceipt pReceipt)
        {
            // Every position branch calls this before appending, including inside the
            // charge/discount converter arguments, so the first such record decides when the list
            // appears.
            if (pReceipt.ChangedPositions == null)
            {
                pReceipt.ChangedPositions = new RegistrationReceiptPositionList();
            }
            return pReceipt.ChangedPositions;
        }
    }
}
