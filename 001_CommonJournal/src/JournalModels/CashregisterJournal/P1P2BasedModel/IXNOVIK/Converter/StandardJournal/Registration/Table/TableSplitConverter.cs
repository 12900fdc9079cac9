/*
 * Converts a table split into a receipt. It scans the content records once. Table number records
 * give the source and target tables, and each Plu record becomes a PluPosition in Positions.
 * Negative PLU records and other content types are ignored. A null content list yields a receipt
 * with an empty position list and default table numbers.
 */
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using static Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu.PluPosition;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Registration.Table
{
    public static class TableSplitConverter
    {
        public static TableSplitReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableSplitReceipt ret = new TableSplitReceipt { Positions = new RegistrationReceiptPositionList() };
            if (pHeaderContentPair.Value != null)
            {
                // The first TableNumber record is taken as the source table. Every later one
                // overwrites TargetTable. For example, records 5 then 7 give source 5 and target
                // 7; a third record 9 would change the target to 9.
                bool isSource = true;
                foreach (P1P2BasedRecord record in pHeaderContentPair.Value)
                {
                    if (record != null && record.Classification != null && record.Content != null)
                    {
                        switch (record.Classification.ContentType)
                        {
                            case P2ContentType.TableNumber:
                                if (isSource)
                                {
                                    ret.TableNumber = record.Content.GetContentAsLong(0);
                                    isSource = false;
                                }
                                else
                                {
                                    ret.TargetTable = record.Content.GetContentAsLong(0);
                                }
                                break;
                            case P2ContentType.Plu:
                                // Each PLU record adds one position, even one that failed to
                                // parse, so the position count always matches the number of Plu
                                // records.
                                var item = IXNOVIKPluToPluPosition(record);
                                ret.Positions.Add(item);
                                break;
                            case P2ContentType.NegativePlu:
                                //Noop
                                break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Field layout read here: 0 is the PLU ID, 1 the name, 2 the multiplier caption, 3 the
        /// quantity sum and 5 the tax ID. Field 4 is not read.
        /// </summary>
        private static PluPosition IXNOVIKPluToPluPosition(P1P2BasedRecord pPlu)
        {

            PluPosition ret = new PluPosition();
            try
            {
                long nr = pPlu.Content.GetContentAsLong(0);
                string bezeichnung = pPlu.Content.GetContentAsString(1);
                string pBez = pPlu.Content.GetContentAsString(2);
                // The caption is kept as text on the position and is also turned into a decimal
                // multiplier for the price calculation.
                decimal Multiplier = ConvertHelper.MultiplierCaptionToDecimal(pBez);
                decimal sumMenge = pPlu.Content.GetContentAsDecimal(3);
                var pTaxID = pPlu.Content.GetContentAsInt(5);

                
                ret.Item = new Combined.StandardJournal.Current.General.AccountableItems.Plu.Plu()
                {
                    Name = bezeichnung,
                    ID = nr,
                };
                ret.MultiplierCaption = pBez;
                // The price is set only after the item, so the position's item is in place before
                // SetPrice runs.
                ret.SetPrice(Multiplier, sumMenge, pTaxID);
                ret.PositionText = ret.Item.Name;
            }
            catch(System.Exception)
            {
                // Any exception, such as a missing field or a failed conversion, is swallowed. The
                // position keeps whatever was set before the failure; if reading the fields
                // failed, Item is null. The position text then marks the line as corrupted.
                ret.PositionText = "Corrupted plu-line";
            }
            return ret;
        }
    }
}
