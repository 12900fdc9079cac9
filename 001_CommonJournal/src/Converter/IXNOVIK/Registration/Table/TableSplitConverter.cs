/*
 * Converts a table-split record group into a TableSplitReceipt naming the source and target tables
 * and listing the moved PLU lines as positions. The content records are walked in order. The first
 * TableNumber record sets the source table and later ones set the target, Plu records become
 * PluPositions through IXNOVIKPluToPluPosition, and NegativePlu records are passed over. A null
 * content list yields a receipt with default table numbers and an empty position list.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace Common_Journal.Converter.IXNOVIK.Registration.Table
{
    public static class TableSplitConverter
    {
        public static TableSplitReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            TableSplitReceipt returnWert = new TableSplitReceipt
                                               {
                                                   Positions =
                                                       new RegistrationReceiptPositionList()
                                               };

            if (pHeaderContentPair.Value != null)
            {
                // isFrom records whether the source table has been seen yet; it flips once and
                // never returns to true. With TableNumber records of 3, 5 and 7, the source is 3
                // and the target ends up 7.
                bool isFrom = true;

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
                                    // NegativePlu records are matched only to be ignored, so they
                                    // never add positions.
                                    case P2ContentType.NegativePlu:
                                        break;
                                    case P2ContentType.TableNumber:
                                        if (isFrom)
                                        {
                                            returnWert.TableNumber = currentRecord.Content.GetContentAsLong(0);
                                            isFrom = false;
                                        }
                                        else
                                        {
                                            returnWert.TargetTable = currentRecord.Content.GetContentAsLong(0);
                                        }
                                        break;
                                    case P2ContentType.Plu:
                                        // Each Plu record yields exactly one position, even when
                                        // its fields cannot be read.
                                        PluPosition newPosition = IXNOVIKPluToPluPosition(currentRecord);
                                        returnWert.Positions.Add(newPosition);
                                        break;
                                }
                            }
                        }
                    }
                }
            }


            return returnWert;
        }

        /// <summary>
        /// Reads a Plu record's fields by position: 0 is the number, 1 the name, 2 the multiplier
        /// caption, 3 the price and 5 the tax id, while field 4 is not read. The caption is also
        /// turned into a decimal multiplier by ConvertHelper, and SetPrice receives the multiplier,
        /// price and tax id. The position text is the PLU name.
        /// </summary>
        private static PluPosition IXNOVIKPluToPluPosition(P1P2BasedRecord pPlu)
        {
            PluPosition returnWert = new PluPosition();


            // Any exception while reading or pricing is caught. The position is still returned,
            // marked "Corrupted plu-line", and whatever was assigned before the failure stays set.
            try
            {
                long plunumber = pPlu.Content.GetContentAsLong(0);
                string pluname = pPlu.Content.GetContentAsString(1);
                string multipliercaption = pPlu.Content.GetContentAsString(2);

                decimal multiplier = ConvertHelper.MultiplierCaptionToDecimal(multipliercaption);

                decimal price = pPlu.Content.GetContentAsDecimal(3);

                int taxid = pPlu.Content.GetContentAsInt(5);

                returnWert.Item = new Plu()
                                      {
                                          Name = pluname,
                                          ID = plunumber
                                      };

                returnWert.MultiplierCaption = multipliercaption;
                returnWert.SetPrice(multiplier, price, taxid);
                returnWert.PositionText = returnWert.Item.Name;
            }
            catch (Exception)
            {
                returnWert.PositionText = "Corrupted plu-line";
            }


            return returnWert;
        }
    }
}
