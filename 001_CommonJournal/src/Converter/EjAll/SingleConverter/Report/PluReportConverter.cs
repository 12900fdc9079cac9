/*
 * Builds a PLU report from a report header's sub-records. The counter sets the report ID, each
 * ReportPlu record adds one PLU line, and the total record sets the sums.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class PluReportConverter
        {
        public static PluReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pMode, int pInterval)
            {
            var result = new PluReport
                {
                SinglePlus = new PluReportSinglePluList(),
                ReportMode = pMode,
                ReportInterval = pInterval
                };

            var mainRecords = pHeaderContent.Value;
            // A null list gives an empty report. A null record or classification inside the list
            // throws out of Convert, because nothing here catches it.
            if (mainRecords != null)
                {
                foreach (var record in mainRecords)
                    {
                    var recordClassification = record.Classification;
                    if (recordClassification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.ReportCounter)
                        {
                        //Counter
                        result.ReportID = record.Content.GetContentAsLong(0);
                        }
                    else if (recordClassification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.PluReportTotal)
                        {
                        //Total
                        result.SumCount = record.Content.GetContentAsDecimal(2);
                        // The total count and amount are read from fields 2 and 3, the same
                        // columns the PLU lines use. They are taken as given, not summed from the
                        // lines.
                        result.SumAmount = record.Content.GetContentAsDecimal(3);
                        }
                    else if (recordClassification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.ReportPlu)
                        {
                        //Plu
                        var newEntry = new PluReportSinglePlu();
                        // Field 0 is the PLU number, field 1 its name, field 2 the count as a
                        // whole number and field 3 the amount.
                        newEntry.PluID = record.Content.GetContentAsLong(0);
                        newEntry.PluName = record.Content.GetContentAsString(1);
                        newEntry.Count = record.Content.GetContentAsLong(2);
                        newEntry.Amount = record.Content.GetContentAsDecimal(3);

                        // Lines keep the order of the records.
                        result.SinglePlus.Add(newEntry);
                        }
                    }
                }

            return result;
            }
        }
    }
