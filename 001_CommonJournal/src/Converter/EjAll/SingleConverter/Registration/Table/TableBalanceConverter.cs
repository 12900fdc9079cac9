/*
 * Builds a table balance receipt from one header's records, reading the table number, old and new
 * balance, tax rates and payment amounts into it. Sales, voids and returns are collected in a
 * separate changed-positions list. If that list ends up non-empty, the result is replaced by a
 * TableBalanceChangedReceipt carrying the same values plus those changes; otherwise the plain
 * receipt is returned. Records are applied in order, so later records overwrite single values such
 * as Balance.
 */
using System.Collections.Generic;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Positions;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Taxes;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Table
{
    public static class TableBalanceConverter
    {
        public static TableBalanceReceipt Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            // Taxes starts non-null so the TaxRate branch can add to it without a check.
            TableBalanceReceipt resReceipt = new TableBalanceReceipt
                {
                    Taxes = new TaxrateList(),
                    ReceiptPayment = new ReceiptPayment(),
                    Positions = new RegistrationReceiptPositionList()
                };

            // Plu, void and return positions go here rather than into resReceipt.Positions;
            // whether this list is empty decides which type is returned.
            RegistrationReceiptPositionList changedPositions = new RegistrationReceiptPositionList();
            
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord contentRecord in pHeaderContent.Value)
                {
                    // Records without a classification or content are skipped, since every branch
                    // reads from Content.
                    if (contentRecord!=null && contentRecord.Classification != null && contentRecord.Content != null)
                    {
                        RecordClassification classification = contentRecord.Classification;

                        if (classification.ContentType == P2ContentType.TableNumber)
                        {
                            // Table number, old balance and new balance each come from content
                            // index 0; a repeated record overwrites the earlier value.
                            resReceipt.TableNumber = contentRecord.Content.GetContentAsLong(0);
                        }
                        else if (classification.ContentType == P2ContentType.OldBalance)
                        {
                            resReceipt.OldBalance = contentRecord.Content.GetContentAsDecimal(0);
                        }
                        else if (classification.ContentType == P2ContentType.NewBalance)
                        {
                            resReceipt.Balance = contentRecord.Content.GetContentAsDecimal(0);
                        }
                        else if (classification.ContentType == P2ContentType.Plu)
                        {
                            PluPosition plu = contentRecord.Record2PluPosition();

                            changedPositions.Add(plu);
                        }
                        else if (classification.ContentType == P2ContentType.PluVoid)
                        {
                            // The cancel lookup is handed the receipt's Positions list, while the
                            // resulting row-cancel is collected in changedPositions.
                            RowCancelPosition canceledPosition = contentRecord.Record2CanceledPluPosition(resReceipt.Positions);

                            changedPositions.Add(canceledPosition);

                        }
                        else if (classification.ContentType == P2ContentType.Return)
                        {
                            ReturnPosition returnPosition = contentRecord.Record2ReturnPosition();


                            changedPositions.Add(returnPosition);
                        }
                        else if (classification.ContentType == P2ContentType.TaxRate)
                        {
                            RegistrationReceiptTaxRate taxRate = contentRecord.Convert();
                     
                            resReceipt.Taxes.AddOrAggregateByTaxID(taxRate);
                        }
                        else if (classification.ContentType == P2ContentType.CashPayment)
                        {
                            // Cash and credit payments are not added as payment elements; their
                            // amount only overwrites Balance. Whichever of a new-balance or
                            // payment record comes last sets the final balance; for example,
                            // NewBalance 30.00 followed by cash 25.00 ends with Balance 25.00.
                            PaymentElement paymentElement = PaymentElementConverter.Convert(contentRecord.Content,
                                                                                            CashFlowType.Cash);
                            if (paymentElement != null)
                                resReceipt.Balance = paymentElement.Amount;
                        }
                        else if (classification.ContentType == P2ContentType.CreditPayment)
                        {
                            PaymentElement paymentElement = PaymentElementConverter.Convert(contentRecord.Content,
                                                                                            CashFlowType.Credit);
                            if (paymentElement != null)
                                resReceipt.Balance = paymentElement.Amount;
                        }
                    }
                }
            }

            // With any changed position, the plain receipt is swapped for the changed-receipt
            // type, which carries every field gathered above plus changedPositions. With none, the
            // TableBalanceReceipt is returned as built.
            if (changedPositions.Count > 0)
            {
                TableBalanceChangedReceipt resBalanceChangedReceipt = new TableBalanceChangedReceipt
                    {
                        OldBalance = resReceipt.OldBalance,
                        Positions = resReceipt.Positions, 
                        Taxes = resReceipt.Taxes, 
                        Balance = resReceipt.Balance, 
                        ReceiptPayment = resReceipt.ReceiptPayment,
                        TableNumber = resReceipt.TableNumber,
                        ChangedPositions = changedPositions
                    };

                resReceipt = resBalanceChangedReceipt;
            }

            return resReceipt;
        }
    }
}
