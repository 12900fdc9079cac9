/*
 * Turns the sub-records of a waste receipt header into a WasteReceipt whose positions are its PLU
 * records, each converted by EjAllPositionConverter.Record2PluPosition.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Waste;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
    {
    public static class WasteReceiptConverter
        {
        public static WasteReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
            {
            // The position list is created up front, so a receipt without PLU records still has an
            // empty, non-null list.
            var result = new WasteReceipt { Positions = new RegistrationReceiptPositionList() };
            
            // The sub-record list must not be null. Null records, records without classification
            // and every non-PLU content type are skipped.
            foreach (var subRecord in pKeyValuePair.Value)
                {
                if (subRecord != null)
                    {
                    var contentType = subRecord.Classification;
                    if (contentType != null)
                        {
                        if (contentType.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.Plu)
                            {
                            // Positions are added in the order the PLU records occur. No totals,
                            // taxes or payments are gathered here.
                            PluPosition position = Positions.EjAllPositionConverter.Record2PluPosition(subRecord);
                            result.Positions.Add(position);
                            }
                        }
                    }
                }

            return result;
            }
        }
    }
