/*
 * Builds a department report from the content list. The report counter sets the report ID, each
 * gross-measure record adds one department line, and the total-measure record sets the summed
 * count and amount. Each record is handled inside its own try block, so a record that fails to
 * read is skipped and the rest still convert. A null list gives an empty report.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Exceptions;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    public static class DepartmentReportConverter
    {
        public static Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, int pInterval)
        {
            var mDepartmentReport = new Combined.StandardJournal.Current.Receipt.Report.DepartmentReport.DepartmentReport
            {
                Items = new SingleDepartmentReportList(),
                ReportMode = pMode,
                ReportInterval = pInterval
            };

            if (pHeaderContent.Value != null)
            {
                foreach (var record in pHeaderContent.Value)
                {
                    try
                    {
                        // A null record or a null classification throws inside the try and is
                        // swallowed, the same as a failed field read.
                        var mClassification = record.Classification;
                        var mContent = record.Content;
                        // Records without content are skipped before any field is read.
                        if (mContent == null)
                        {
                            continue;
                        }
                        if (mClassification.ContentType == P2ContentType.ReportCounter)
                        {
                            mDepartmentReport.ReportID = mContent.GetContentAsLong(0);
                        }
                        else if (mClassification.ContentType == P2ContentType.DepartmentGrossMeasure)
                        {
                            var singleDepartmentReport = new SingleDepartmentReport();
                            var mName = mContent.GetContentAsString(0);
                            // The department number is always 0 because only the name is taken
                            // from the record. The name is passed to the constructor and also set
                            // again through the initializer.
                            singleDepartmentReport.Department = new Combined.StandardJournal.Current.General.AccountableItems.Department.Department(0, mName)
                            {
                                Name = mName
                            };
                            // Field 1 is the count and field 2 the amount, both read as decimals,
                            // so a line such as 2.5 units for 12.50 keeps its fraction. If a read
                            // fails, the line is not added, because Add comes last.
                            singleDepartmentReport.Count = mContent.GetContentAsDecimal(1);
                            singleDepartmentReport.Amount = mContent.GetContentAsDecimal(2);
                            mDepartmentReport.Items.Add(singleDepartmentReport);
                        }
                        else if (mClassification.ContentType == P2ContentType.DepartmentTotalMeasure)
                        {
                            // The totals use the same field positions as single lines, and field 0
                            // is not read. A later total record overwrites an earlier one.
                            mDepartmentReport.SumCount = mContent.GetContentAsDecimal(1);
                            mDepartmentReport.SumAmount = mContent.GetContentAsDecimal(2);
                        }
                    }
                    catch (Exception)
                    {
                        // all failures are catched
                    }
                }
            }
            return mDepartmentReport;
        }
    }
}
