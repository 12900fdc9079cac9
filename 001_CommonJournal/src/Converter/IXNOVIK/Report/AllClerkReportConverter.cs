/*
 * Builds an AllClerkReport from the requested report mode and interval, with pI stored as
 * ReportInterval and an empty clerk list. Two private helpers work on single records: one tests
 * whether any field holds a non-zero whole number, and the other reads a clerk's number and name
 * from a two-field record.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.Converter.IXNOVIK.Report
{
    public static class AllClerkReportConverter
    {
        public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair,
                                       ReportMode pReportMode, int pI)
        {
            AllClerkReport returnWert = new AllClerkReport
                                            {
                                                ReportMode = pReportMode,
                                                ReportInterval = pI,
                                                Clerks = new List<SingleClerkReport>()
                                            };
            return returnWert;
        }

        /// <summary>
        /// Scans the fields in order and returns true at the first non-empty one that parses as a
        /// long other than 0; fields that fail to parse are swallowed by the catch and skipped.
        /// Example: for "", "abc", "0", "12" it returns true at "12". A null record or null content
        /// gives false.
        /// </summary>
        private static bool RecordContainsAnyValues(P1P2BasedRecord pRecord)
        {
            if (pRecord != null)
            {
                if (pRecord.Content != null)
                {
                    foreach (string currentContentItem in pRecord.Content)
                    {
                        if (!string.IsNullOrEmpty(currentContentItem))
                        {
                            try
                            {
                                long result = long.Parse(currentContentItem);
                                if (result != 0)
                                {
                                    return true;
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Accepts only records with exactly two fields, where field 1 is the name and field 0 the
        /// clerk number. It returns null for a wrong field count, an empty name or a number of 0,
        /// so a caller must check the result.
        /// </summary>
        private static Clerk ReadClerk(P1P2BasedRecord pRecord)
        {
            Clerk returnValue = null;
            if (pRecord != null)
            {
                if (pRecord.Content != null)
                {
                    if (pRecord.Content.Count == 2)
                    {
                        string name = pRecord.Content.GetContentAsString(1);

                        if (string.IsNullOrEmpty(name))
                        {
                            return returnValue;
                        }

                        long number = pRecord.Content.GetContentAsLong(0);

                        if (number != 0)
                        {
                            returnValue = new Clerk
                                              {
                                                  ClerkName = name,
                                                  ClerkID = number
                                              };
                        }
                    }
                }
            }

            return returnValue;
        }
    }
}
