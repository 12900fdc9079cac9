/*
 * Maps one department record to a single-department report, choosing the case from the record's
 * field count. One field yields null. Four fields fill number, name, count and amount. Any other
 * count yields an empty report.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    public static class SingleDepartmentReportConverter
    {
        public static SingleDepartmentReport Convert(P1P2BasedRecord pDepartment)
        {
            SingleDepartmentReport vSingleDepartment = new SingleDepartmentReport();

            // A one-field record gives null rather than an empty report, so callers must handle
            // both results.
            if (pDepartment.Content.Count == 1)
            {
                 return (null);
            }

            try
            {
                // Fields are number (0), name (1), count (2) and amount (3). All four are read
                // before anything is assigned, so a failing read leaves the report empty.
                if (pDepartment.Content.Count == 4)
                {
                    // This is IDTYPE ONE
                    long vDepartmentNumber = pDepartment.Content.GetContentAsLong(0);
                    String vDepartmentName = pDepartment.Content.GetContentAsString(1);
                    decimal vDepartmentCount = pDepartment.Content.GetContentAsDecimal(2);
                    decimal vDepartmentAmount = pDepartment.Content.GetContentAsDecimal(3);

                    vSingleDepartment.Department = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department(
                        vDepartmentNumber, vDepartmentName);
                    vSingleDepartment.Amount = vDepartmentAmount;
                    vSingleDepartment.Count = vDepartmentCount;
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed, and the report is returned unfilled instead of the
                // error being propagated.
                return (vSingleDepartment);
            }

            return (vSingleDepartment);
        }

        
    }
}
