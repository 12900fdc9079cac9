/*
 * Converts a table balance change into a receipt. It reuses the invoice converter to collect the
 * item positions, which go into ChangedPositions, while Positions stays an empty list. It then
 * scans the content records for the table number, the old balance and the new balance. When a
 * content type repeats, the last record wins.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table
{
    public static class TableBalanceChangedConverter
    {
        public static TableBalanceChangedReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableBalanceChangedReceipt ret = new TableBalanceChangedReceipt { Positions = new RegistrationReceiptPositionList(), ChangedPositions = new RegistrationReceiptPositionList() };
            // The header argument is null and the flag is false. Only the positions of the result
            // are used; null results or null position lists are skipped.
            var pluResult = InvoiceConverter.Convert(pHeaderContentPair, false, null);
            if (pluResult != null && pluResult.Positions != null)
            {
                foreach (var pos in pluResult.Positions)
                {
                    ret.ChangedPositions.Add(pos);
                }
            }


            // The content list is enumerated directly here, so pHeaderContentPair.Value must not
            // be null.
            foreach (P1P2BasedRecord record in pHeaderContentPair.Value)
            {
                if (record != null && record.Classification != null && record.Content != null)
                {
                    switch (record.Classification.ContentType)
                    {
                        case P2ContentType.TableNumber:
                            ret.TableNumber = record.Content.GetContentAsLong(0);
                            break;
                        case P2ContentType.OldBalance:
                            // The old balance may arrive with one or two fields. With one field
                            // the value is at index 0, and with two it is at index 1. Any other
                            // count throws NotImplementedException.
                            if (record.Content.Count == 1)
                            {
                                ret.OldBalance = record.Content.GetContentAsDecimal(0);
                            }
                            else if (record.Content.Count == 2)
                            {
                                ret.OldBalance = record.Content.GetContentAsDecimal(1);
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                            break;
                        case P2ContentType.NewBalance:
                            // The new balance is always read from index 1, so the record needs at
                            // least two fields.
                            ret.Balance = record.Content.GetContentAsDecimal(1);
                            break;
                    }
                }
            }

            return ret;
        }
    }
}
