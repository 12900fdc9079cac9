/*
 * Builds a department report from a report header's sub-records. The report counter sets the
 * report ID, each department gross measure adds one entry, and the department total sets the sums.
 * Any record that throws while being read is dropped without trace, so one bad record does not
 * stop the rest but the report may be incomplete.
 */
#region

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Tables.Report.General;
using System.Collections.Generic;

#endregion

namespace Common_Journal.Converter.EjAll.SingleConverter.Report
    {
    public static class DepartmentReportConverter
        {
        public static DepartmentReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pMode, int pInterval)
            {
            var result = new DepartmentReport
                {
                Items = new SingleDepartmentReportList(),
                ReportMode = pMode,
                ReportInterval = pInterval
                };

            var mainRecords = pHeaderContent.Value;
            if (mainRecords != null)
                {
                foreach (var record in mainRecords)
                    {
                    // The try covers the whole record, so a null record, or one whose
                    // classification is null, throws inside it and is skipped by the empty catch.
                    try
                        {
                        var recordClassification = record.Classification;
                        var recordContent = record.Content;

                        // A record without content is skipped before its classification is
                        // checked.
                        if (recordContent == null)
                            {
                            continue;
                            }

                        // Field 0 holds the report ID, and a later counter record overwrites it.
                        if (recordClassification.ContentType == JournalModels.P1P2BasedModel.Enum.P2ContentType.ReportCounter)
                            {
                            //Counter
                            result.ReportID = recordContent.GetContentAsLong(0);
                            }
                        else if (
                            recordClassification.ContentType ==
                            JournalModels.P1P2BasedModel.Enum.P2ContentType.DepartmentGrossMeasure)
                            {
                            var newEntry = new SingleDepartmentReport();
                            var departID = recordContent.GetContentAsString(0);
                            // Field 0 is a department identifier string. It is used both as the
                            // Department's second constructor argument and as its name, with 0
                            // passed as the first argument.
                            newEntry.Department = new Department(0, departID)
                                {
                                Name = departID
                                };
                            // Field 1 is the count and field 2 the amount, both read as decimals.
                            newEntry.Count = recordContent.GetContentAsDecimal(1);
                            newEntry.Amount = recordContent.GetContentAsDecimal(2);
                            result.Items.Add(newEntry);
                            }
                        else if (
                            recordClassification.ContentType ==
                            JournalModels.P1P2BasedModel.Enum.P2ContentType.DepartmentTotalMeasure)
                            {
                            //Total
                            result.SumCount = recordContent.GetContentAsDecimal(1);
                            // The total record uses the same columns as the department entries.
                            // The sums are read as given, not computed from the items.
                            result.SumAmount = recordContent.GetContentAsDecimal(2);
                            }
                        }
                    catch (System.Exception)
                        {
                        }
                    }
                }

            return result;
            }
        }
    }
