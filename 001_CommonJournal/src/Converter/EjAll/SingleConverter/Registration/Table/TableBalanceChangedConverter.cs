/*
 * Builds a TableBalanceChangedReceipt from the child records of a table balance change, going
 * through them in order and dispatching on each record's content type. Item, void and return
 * records are converted with EjAllPositionConverter and collected in ChangedPositions. Tax records
 * are merged by tax ID, and table number and balance values are copied into the receipt's fields.
 * The balance can be set by a new-balance record and by cash or credit payments, so the last of
 * these records in the list decides the final value.
 */
using System.Collections.Generic;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Positions;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Taxes;
using Common_Journal.Interfaces.EsDataFile.Archive;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.P1P2BasedModel;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Tables.Cashflow;
using System;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record.HeaderRecord;
using Common_Journal.Toolbox.Linq;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Table
{
    public class TableBalanceChangedConverter
    {
        /// <summary>
        /// Only the child record list in Value is read. The header record in Key does not affect
        /// the result.
        /// </summary>
        public static TableBalanceChangedReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            TableBalanceChangedReceipt returnRecord = new TableBalanceChangedReceipt()
            {
                Positions = new RegistrationReceiptPositionList(),
                Taxes = new TaxrateList(),
                ReceiptPayment = new ReceiptPayment()
                {
                    Elements = new PaymentElementList()
                }
            };

            // No branch below adds to Positions, so it stays empty and void records are converted
            // without earlier positions.
            returnRecord.Positions = new RegistrationReceiptPositionList();
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord record in pHeaderContent.Value)
                {
                    // Records missing their classification or content are skipped silently rather
                    // than stopping the conversion.
                    if (record == null || record.Classification == null || record.Content == null) continue;

                    var classification = record.Classification;
                    if (classification.ContentType == P2ContentType.TableNumber)
                    {
                        // The table number is read from field 0. A later table-number record would
                        // overwrite an earlier one.
                        returnRecord.TableNumber = record.Content.GetContentAsLong(0);
                    }
                    else if (classification.ContentType == P2ContentType.OldBalance)
                    {
                        returnRecord.OldBalance = record.Content.GetContentAsDecimal(0);
                    }
                    else if (classification.ContentType == P2ContentType.BalanceChanged)
                    {
                        
                    }
                    else if (classification.ContentType == P2ContentType.NewBalance)
                    {
                        // A new balance sets Balance, but a later cash or credit payment record
                        // overwrites it.
                        returnRecord.Balance = record.Content.GetContentAsDecimal(0);
                    }
                    else if (
                        classification.ContentType == P2ContentType.GuestCheck
                        || classification.ContentType == P2ContentType.SubSum
                    )
                    {
                        //ignored.. 
                    }
                    else if (classification.ContentType == P2ContentType.Plu)
                    {
                        // ChangedPositions is created only when the first item, void or return
                        // record appears, so a receipt without such records leaves it null.
                        PluPosition plu = EjAllPositionConverter.Record2PluPosition(record);
                        if (returnRecord.ChangedPositions == null)
                        {
                            returnRecord.ChangedPositions = new RegistrationReceiptPositionList();
                        }
                        returnRecord.ChangedPositions.Add(plu);
                    }
                    else if (classification.ContentType == P2ContentType.PluVoid)
                    {
                        // Voids are added as RowCancelPosition entries whose amounts keep the
                        // signs found in the record.
                        RowCancelPosition plu = EjAllPositionConverter.Record2CanceledPluPosition(record, returnRecord.Positions);
                        if (returnRecord.ChangedPositions == null)
                        {
                            returnRecord.ChangedPositions = new RegistrationReceiptPositionList();
                        }
                        returnRecord.ChangedPositions.Add(plu);
                    }
                    else if (classification.ContentType == P2ContentType.Return)
                    {
                        ReturnPosition returnPosition = EjAllPositionConverter.Record2ReturnPosition(record);
                        if (returnRecord.ChangedPositions == null)
                        {
                            returnRecord.ChangedPositions = new RegistrationReceiptPositionList();
                        }
                        returnRecord.ChangedPositions.Add(returnPosition);
                    }
                    else if (classification.ContentType == P2ContentType.TaxRate)
                    {
                        // Tax records with the same tax ID are combined into one entry in Taxes.
                        RegistrationReceiptTaxRate taxRate = ReceiptTaxesConverter.Convert(record);
                        returnRecord.Taxes.AddOrAggregateByTaxID(taxRate);
                    }
                    else if (classification.ContentType == P2ContentType.CashPayment)
                    {
                        // The payment element is not added to ReceiptPayment.Elements. Only its
                        // amount is used, and it becomes the new balance.
                        PaymentElement element = PaymentElementConverter.Convert(record.Content, CashFlowType.Cash);
                        if (element != null)
                        {
                            returnRecord.Balance = element.Amount;
                        }
                    }
                    else if (classification.ContentType == P2ContentType.CreditPayment)
                    {
                        // A credit payment overwrites Balance in the same way as a cash payment.
                        PaymentElement element = PaymentElementConverter.Convert(record.Content, CashFlowType.Credit);
                        if (element != null)
                        {
                            returnRecord.Balance = element.Amount;
                        }
                    }
                    else
                    {

                    }
                }
            }

            return returnRecord;
        }
    }
}
