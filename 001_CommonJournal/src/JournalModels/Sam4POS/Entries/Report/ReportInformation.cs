/*
 * Reads a report's name from its JSON object and keeps only the report type derived from it.
 * DateStart and DateEnd are not set here and stay at default(DateTime) unless assigned later.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Report
{
    public class ReportInformation
    {
        public ReportInformation(JObject value)
        {
             string reportname = value.Value<string>("reportName");
             ReportType = ReportName2Type(reportname);
        }

        private static ReportType ReportName2Type(string reportTypeAsString)
        {
            // Lookup is exact and case-sensitive. Both "FINANCIAL REPORT" and "FINANZBERICHT" map
            // to Financial, and names not listed give Unknown. A null name makes ContainsKey throw
            // ArgumentNullException.
            var names = new Dictionary<string, ReportType>
                {
                    {"GROUP REPORT", ReportType.GroupReport},
                    {"FINANCIAL REPORT", ReportType.Financial},
                    {"PLU REPORT", ReportType.PluReport},
                    {"PERIOD REPORT", ReportType.PeriodReport},
                    {"EMPLOYEE REPORT", ReportType.EmployeeReport},
                    {"OPEN CHECK REPORT (ALL)", ReportType.OpenTableReport},
                    {"FINANZBERICHT", ReportType.Financial},
                };


            if (names.ContainsKey(reportTypeAsString))
                return names[reportTypeAsString];

            return ReportType.Unknown;
        }


        public ReportType ReportType { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }

        /// <summary>
        /// Only the report type is shown.
        /// </summary>
        public override string ToString()
        {
            return ReportType.ToString();
        }
    }
}
