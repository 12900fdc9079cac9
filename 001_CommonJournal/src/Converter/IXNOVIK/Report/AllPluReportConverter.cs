/*
 * Builds a PLU report by walking the GenericReportMeasure records of a group as a simple state
 * machine. A two-field record whose second field contains a letter opens a new PLU, first storing
 * the one that was open, and the four-field records that follow add their count and amount to it.
 * A PLU whose record cannot be read, or whose name is empty or ID is 0, leaves no PLU open, so
 * later measures are dropped until the next valid metadata record. Records of other content types,
 * and GenericReportMeasure records matching neither shape, are ignored.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class AllPluReportConverter
    {
        public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                       ReportMode pReportMode, int pI)
        {
            PluReport returnValue = new PluReport
                                        {
                                            ReportMode = pReportMode,
                                            ReportInterval = pI,
                                            SinglePlus = new PluReportSinglePluList()
                                        };

            // currentPlu is the PLU being accumulated; while it is null, measure records are
            // discarded.
            PluReportSinglePlu currentPlu = null;

            P1P2BasedRecordList records = pHeaderContentPair.Value;


            if (records != null)
            {
                foreach (var record in records)
                {
                    if (record != null)
                    {
                        if (record.Content != null)
                        {
                            var classification = record.Classification;

                            if (classification != null)
                            {
                                switch (classification.ContentType)
                                {
                                    case P2ContentType.GenericReportMeasure:
                                        // The open Plu is stored when the next metadata
                                        // record arrives, or after the last record.
                                        if (IsPluMetadataRecord(record))
                                        {
                                            if (currentPlu != null)
                                            {
                                                returnValue.SinglePlus.Add(currentPlu);
                                            }

                                            var plu = ReadPlu(record);

                                            if (plu == null)
                                            {
                                                currentPlu = null;
                                            }
                                            else
                                            {
                                                // A metadata record with a letter in its name but ID
                                                // 0, such as ["0", "Misc"], is rejected here, so its
                                                // following measures count toward no PLU.
                                                if (string.IsNullOrEmpty(plu.Name) || (plu.ID == 0))
                                                {
                                                    currentPlu = null;
                                                }
                                                else
                                                {
                                                    currentPlu = new PluReportSinglePlu
                                                                     {
                                                                         PluName = plu.Name,
                                                                         PluID = plu.ID
                                                                     };
                                                }
                                            }
                                        }
                                        else if (Is1280Measure(record))
                                        {
                                            // Fields 2 and 3 are summed into Count and Amount.
                                            // Example: after ["17", "Cola"] opens a PLU, measures
                                            // with count 2 / amount 3.50 and count 1 / amount 1.75
                                            // give Count 3 and Amount 5.25.
                                            if (currentPlu != null)
                                            {
                                                decimal amount = record.Content.GetContentAsDecimal(3);
                                                decimal count = record.Content.GetContentAsDecimal(2);
                                                currentPlu.Amount += amount;
                                                currentPlu.Count += count;
                                            }
                                        }

                                        break;
                                }
                            }
                        }
                    }
                }
            }

            if (currentPlu != null)
            {
                returnValue.SinglePlus.Add(currentPlu);
            }

            // Totals are computed from the stored Plus, including the final open Plu.
            returnValue.SetTotalSumsFromElements();

            return returnValue;
        }

        /// <summary>
        /// Recognises a measure line only by its having exactly four fields. Because the metadata
        /// test needs two fields, the two checks never match the same record.
        /// </summary>
        private static bool Is1280Measure(P1P2BasedRecord pRecord)
        {
            if (pRecord != null)
            {
                if (pRecord.Content != null)
                {
                    if (pRecord.Content.Count == 4)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// A two-field record counts as metadata only if its second field holds at least one
        /// character that Char.IsLetter accepts. A record such as ["5", "120"] is therefore neither
        /// metadata nor a measure and is ignored.
        /// </summary>
        private static bool IsPluMetadataRecord(P1P2BasedRecord pRecord)
        {
            if (pRecord != null)
            {
                if (pRecord.Content != null)
                {
                    if (pRecord.Content.Count == 2)
                    {
                        string name = pRecord.Content.GetContentAsString(1);

                        if (!string.IsNullOrEmpty(name))
                        {
                            foreach (char letter in name)
                            {
                                if (Char.IsLetter(letter))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a new Plu with nothing assigned when the record is not two fields long, but
        /// Convert calls it only after IsPluMetadataRecord has checked for two fields. A failure in
        /// either read returns null, which Convert treats like an invalid PLU.
        /// </summary>
        private static Plu ReadPlu(P1P2BasedRecord pRecord)
        {
            Plu returnValue = new Plu();

            if (pRecord != null)
            {
                if (pRecord.Content != null)
                {
                    if (pRecord.Content.Count == 2)
                    {
                        try
                        {
                            returnValue.Name = pRecord.Content.GetContentAsString(1);
                            returnValue.ID = pRecord.Content.GetContentAsLong(0);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                    }
                }
            }

            return returnValue;
        }
    }
}
