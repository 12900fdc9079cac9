/*
 * Models a per-clerk PLU report. ClerkReportInfo holds one clerk's name, ID, PLU list and total,
 * and ClerkPluReport keeps a list of them in Clerks. ClerkPluReport.ToString writes the base
 * report text and then each clerk's text. SalesDataExists and GetExpectedCurrencies throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Countable;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.ReportPreparationHelpers;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkPluReport
{
    public class ClerkReportInfo
    {
        public double Total { get; set; }
        public List<PluReportSinglePlu> Plus { get; set; }
        public string ClerkName { get; set; }
        public long ClerkID { get; set; }


        public override string ToString()
        {
            // With ClerkName "Bar" and ClerkID 7 the text starts "Bar(7)", and the first PLU
            // follows with no separator.
            string returnValue = ClerkName + "(" + ClerkID.ToString() + ")";
            // A null Plus list skips the PLU lines and goes straight to the Total line.
            if (Plus != null)
            {
                foreach (PluReportSinglePlu lPlu in Plus)
                {
                    returnValue += lPlu + "\n\r";
                }
            }
            // Total uses the default double formatting, not a fixed number of decimals.
            returnValue += "Total: " + Total + "\n\r";
            return returnValue;
        
    }
    }
    public class ClerkPluReport : AReport
    {
        public List<ClerkReportInfo> Clerks { get; set; }

        public override string ToString()
        {
            string returnValue = base.ToString() + "\n\r";
            // Each clerk's text is followed by \n\r, so it ends with two such pairs, as
            // ClerkReportInfo already ends with one.
            foreach (ClerkReportInfo lClerk in Clerks)
            {
                returnValue += lClerk + "\n\r";
            }

            return returnValue;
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
