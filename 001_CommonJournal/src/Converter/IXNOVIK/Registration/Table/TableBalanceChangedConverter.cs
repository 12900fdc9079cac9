/*
 * Converts a table-balance-change record group into a receipt that lists the changed positions and
 * the table's old and new balances. The changed positions come from running the whole group
 * through InvoiceConverter and copying its positions into ChangedPositions, while Positions is
 * left as an empty list. A second pass over the content records then picks up the table number and
 * the two balances by content type. A later record of the same type overwrites an earlier one.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;

namespace Common_Journal.Converter.IXNOVIK.Registration.Table
{
    public static class TableBalanceChangedConverter
    {
        public static TableBalanceChangedReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            // Both lists start empty, so a group without positions still yields a receipt with two
            // empty position lists.
            TableBalanceChangedReceipt returnWert = new TableBalanceChangedReceipt
                                                        {
                                                            Positions =
                                                                new JournalModels.StandardJournal.Current.Receipt.
                                                                Registration.General.Position.PositionList.
                                                                RegistrationReceiptPositionList(),
                                                            ChangedPositions =
                                                                new JournalModels.StandardJournal.Current.Receipt.
                                                                Registration.General.Position.PositionList.
                                                                RegistrationReceiptPositionList()
                                                        };

            // InvoiceConverter receives no header here and only its positions are used; a null
            // result or a null position list leaves ChangedPositions empty.
            var directReceipt = InvoiceConverter.Convert(pHeaderContentPair, false, null);

            if (directReceipt != null)
            {
                if (directReceipt.Positions != null)
                {
                    foreach (var currentPosition in directReceipt.Positions)
                    {
                        returnWert.ChangedPositions.Add(currentPosition);
                    }
                }
            }

            // Records that are null or that lack a classification or content are skipped one by
            // one by the nested checks.
            foreach (P1P2BasedRecord currentRecord in pHeaderContentPair.Value)
            {
                if (currentRecord != null)
                {
                    if (currentRecord.Classification != null)
                    {
                        if (currentRecord.Content != null)
                        {
                            switch (currentRecord.Classification.ContentType)
                            {
                                case P2ContentType.TableNumber:
                                    returnWert.TableNumber = currentRecord.Content.GetContentAsLong(0);
                                    break;
                                // The field holding the old balance depends on the record's
                                // length: a single field is the balance itself, and with two
                                // fields it is the second. Records of any other length leave
                                // OldBalance unchanged. Example: fields ["x", "120.00"] give
                                // 120.00.
                                case P2ContentType.OldBalance:
                                    if (currentRecord.Content.Count == 1)
                                    {
                                        returnWert.OldBalance = currentRecord.Content.GetContentAsDecimal(0);
                                    }
                                    else if (currentRecord.Content.Count == 2)
                                    {
                                        returnWert.OldBalance = currentRecord.Content.GetContentAsDecimal(1);
                                    }
                                   
                                    break;
                                case P2ContentType.NewBalance:
                                    // The new balance is taken from the second field regardless of
                                    // how many fields the record has.
                                    returnWert.Balance = currentRecord.Content.GetContentAsDecimal(1);
                                    break;
                            }
                        }
                    }
                }
            }

            return returnWert;
        }
    }
}
