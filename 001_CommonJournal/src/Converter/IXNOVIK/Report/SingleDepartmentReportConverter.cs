/*
 * Turns one department measure record into a SingleDepartmentReport. Four fields give the ID,
 * title, article count and amount. A single-field record yields null, and any other count yields a
 * report with no department set.
 */
using System;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class SingleDepartmentReportConverter
    {
        public static SingleDepartmentReport Convert(P1P2BasedRecord pDepartment)
        {
            SingleDepartmentReport retVal = new SingleDepartmentReport();

            // Null tells the caller that this line is not a department; pDepartment and its
            // Content must be non-null.
            if (pDepartment.Content.Count == 1)
                return null;

            try
            {
                // Fields 5, "Drinks", 12 and 34.80 give department 5 "Drinks" with Count 12 and
                // Amount 34.80.
                if (pDepartment.Content.Count == 4)
                {
                    long DepartmentID = pDepartment.Content.GetContentAsLong(0);
                    string DepartmentTitle = pDepartment.Content.GetContentAsString(1);
                    decimal ArticleCount = pDepartment.Content.GetContentAsDecimal(2);
                    decimal DepartmentAmount = pDepartment.Content.GetContentAsDecimal(3);

                    retVal.Department = new Department(DepartmentID, DepartmentTitle);
                    retVal.Amount = DepartmentAmount;
                    retVal.Count = ArticleCount;
                }
            }
            catch (Exception e)
            {
                // All four fields are parsed into locals before any assignment, so a parse failure
                // returns the report with none of its properties set here.
                return retVal;
            }

            return retVal;
        }
    }
}
