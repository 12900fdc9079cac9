/*
 * Builds a department report from the GenericReportMeasure records of a group. Each measure whose
 * first field is a non-empty name is either a total line, when the lower-cased name contains
 * "total", or a department line handed to SingleDepartmentReportConverter. Department lines are
 * kept only when that converter returns an item with a Department. Total lines set SumAmount, and
 * once all records are read, any sum still at zero is filled from the collected items.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class DepartmentReportConverter
    {
        /// <summary>
        /// Throws ArgumentNullException for a null record and answers false for a record without
        /// content; otherwise it compares the content type with GenericReportMeasure.
        /// </summary>
        private static bool IsDepartmentMeasure(P1P2BasedRecord pDepartment)
        {
            if (pDepartment == null)
            {
                throw new ArgumentNullException("pDepartment");
            }
            if (pDepartment.Content == null)
            {
                return false;
            }

            return pDepartment.Classification.ContentType == P2ContentType.GenericReportMeasure;
        }

        public static DepartmentReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                               ReportMode pReportMode, int pI)
        {
            DepartmentReport returnWert = new DepartmentReport
                                              {
                                                  Items = new SingleDepartmentReportList(),
                                                  ReportMode = pReportMode,
                                                  ReportInterval = pI
                                              };


            if (pHeaderContentPair.Value != null)
            {
                foreach (P1P2BasedRecord currentRecord in pHeaderContentPair.Value)
                {
                    if (currentRecord != null)
                    {
                        if (currentRecord.Content != null)
                        {
                            if (IsDepartmentMeasure(currentRecord))
                            {
                                string name = currentRecord.Content.GetContentAsString(0);

                                if (!string.IsNullOrEmpty(name))
                                {
                                    // The test is a substring match after ToLower, so "Total",
                                    // "TOTAL" and "Subtotal" all count as total lines and are
                                    // never added as departments.
                                    if (!name.ToLower().Contains("total"))
                                    {
                                        SingleDepartmentReport newItem =
                                            SingleDepartmentReportConverter.Convert(currentRecord);

                                        if (newItem != null)
                                        {
                                            if (newItem.Department != null)
                                            {
                                                returnWert.Items.Add(newItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The sum is read from the last field of a two- or
                                        // three-field total line. Other lengths leave SumAmount
                                        // unchanged, and a later total line overwrites an earlier
                                        // one. Example: ["Total", "12", "480.00"] sets 480.00.
                                        if (currentRecord.Content.Count == 2)
                                        {
                                            decimal amount = currentRecord.Content.GetContentAsDecimal(1);
                                            returnWert.SumAmount = amount;
                                        }
                                        else if (currentRecord.Content.Count == 3)
                                        {
                                            decimal amount = currentRecord.Content.GetContentAsDecimal(2);
                                            returnWert.SumAmount = amount;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The loop never sets SumCount, so whenever it is still 0 here it is taken from the
            // items.
            if (returnWert.SumCount == 0)
            {
                returnWert.SumCount = returnWert.GetTotalCountFromItems();
            }

            // SumAmount falls back to the items when no total line was found or the total line
            // read as 0.
            if (returnWert.SumAmount == 0 && returnWert.Items != null)
            {
                returnWert.SumAmount = returnWert.GetTotalAmountFromItems();
            }

            return returnWert;
        }
    }
}
