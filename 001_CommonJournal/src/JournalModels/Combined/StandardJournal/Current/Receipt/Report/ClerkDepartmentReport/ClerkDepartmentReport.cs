/*
 * Models a report listing sales per clerk and department. ToString appends ClerkName after the
 * base report text, then each DepartmentReportClerkDTO in Reports, each followed by \r\n.
 * SalesDataExists and GetExpectedCurrencies throw NotImplementedException, so callers reaching
 * them through AReport get that exception for this type.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport
{
    public class ClerkDepartmentReport : AReport
    {
        public string ClerkName { get; set; }
        public List<DepartmentReportClerkDTO> Reports { get; set; }

        public override string ToString()
        {
            string returnvalue = base.ToString();
            // The base text ends with \r\n, so ClerkName starts a new line. The first DTO text
            // follows it with no separator.
            returnvalue += ClerkName;
            foreach (DepartmentReportClerkDTO lReport in Reports)
            {
                returnvalue += lReport + "\r\n";
            }
            return returnvalue;
        }

        public override bool SalesDataExists()
        {
            throw new NotImplementedException();
        }

        public override CountableCurrencyList GetExpectedCurrencies()
        {
            throw new NotImplementedException();
        }
    }
}
