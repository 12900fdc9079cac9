/*
 * Builds a waste receipt from a header's records. Each PLU record becomes a position through
 * EjAllPositionConverter.Record2PluPosition, in record order. Null records, unclassified records
 * and other content types are skipped.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Waste;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    public static class WasteReceiptConverter
    {
        public static WasteReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
        {
            var result = new WasteReceipt
            {
                Positions = new RegistrationReceiptPositionList()
            };
            // The record list itself is not null-checked, so it must be present. An empty list
            // gives a receipt with an empty Positions list.
            foreach (var e in pKeyValuePair.Value)
            {
                if (e != null)
                {
                    var classification = e.Classification;
                    if (classification != null && classification.ContentType == P2ContentType.Plu)
                    {
                        var positionElement = EjAllPositionConverter.Record2PluPosition(e);
                        result.Positions.Add(positionElement);
                    }
                }
            }
            return result;
        }
    }
}
