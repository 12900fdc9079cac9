/*
 * Checks per receipt whether the TSE received UTC time by comparing the receipt's local date with
 * the log time of the first StartTransaction log message linked from that receipt. The record list
 * is grouped by header. Groups without links, without resolved messages or without a start message
 * carrying protocol data are skipped. The header is converted to a standard header to get its
 * date, and the Central European offset valid at that date is subtracted. A mismatch gives a
 * warning for RAM clears, a warning when the other daylight-saving offset matches, and an error
 * otherwise.
 */
using System;
using Common_Journal.General.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.General.Validation.Details;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class ZuluTimePassedTest : AP1P2BasedModelTest
    {
        public ZuluTimePassedTest(P1P2BasedModel pModel) : base(pModel, "ZuluTime-Check", "Checks, if the UTC-Time (Zulu) was transmitted to the TSE")
        {
        }

        public override void DoValidation()
        {
            if (P1P2BasedModel == null)
            {
                return;
            }

            var pModel = P1P2BasedModel;
            if (pModel == null || pModel.RecordList == null)
            {
                return;
            }
            // Progress counts header groups. Each step is reported before its group is checked,
            // including groups skipped below.
            var recordsGroupedByHeader = pModel.RecordList.GroupByHeader();
            if (recordsGroupedByHeader != null)
            {
                InitMainProcess(AppliedTestName, recordsGroupedByHeader.Count);
                foreach (var item in recordsGroupedByHeader)
                {
                    ReportMainProgress(1);

                    var header = item.Key;
                    var content = item.Value;

                    if (header == null || header.Content == null || content == null)
                    {
                        continue;
                    }

                    var logMessageLinks = content.GetLogMessageLinks();
                    if (logMessageLinks == null || logMessageLinks.Count <= 0)
                    {
                        continue;
                    }

                    // Resolution goes through the base class; an empty result skips the group just
                    // as missing links do.
                    var resolvedLogMessage = ResolveLogMessagesByLinks(logMessageLinks);

                    if (resolvedLogMessage == null || resolvedLogMessage.Count < 1)
                    {
                        continue;
                    }

                    var transactionStartLogMessage = resolvedLogMessage.GetFirstLogMessageByOperationType(OperationType.StartTransaction);
                            
                    if (transactionStartLogMessage == null || transactionStartLogMessage.ProtocolData == null)
                    {
                        continue;
                    }

                    try
                    {
                        // Any exception from here on, such as a failed header conversion or a time
                        // zone id the system cannot find, is swallowed by the catch below, and the
                        // group yields no report.
                        var standardReceiptHeader = EjAll2StandardJournalConverter.EjAllHeaderToHeader(header, content);
                        if (standardReceiptHeader == null)
                        {
                            continue;
                        }

                        var receiptDate = standardReceiptHeader.DateTime;

                        var hereTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("Central European Standard Time");

                        // GetUtcOffset accounts for daylight saving at the receipt date, so Hours
                        // is normally 1 in winter and 2 in summer.
                        var timeOffset = hereTimeZoneInfo.GetUtcOffset(receiptDate);

                        var timeNameShort = GetTimeNameByOffset(timeOffset);

                        var receiptStartZuluTime = transactionStartLogMessage.ProtocolData.LogTime;

                        // apply hourly offset to daily offset
                        var receiptDateWithOffsetApplied = ApplyHourlyOffsetToDate(receiptDate, timeOffset.Hours * -1);
                       
                        // These details hold the first shifted date and the log time. Every report
                        // below reuses them unchanged, including the retry branch.
                        var mismatchValues = new ValidationDetails
                        {
                            Missmatch = new StringMissmatch(receiptDateWithOffsetApplied.ToString(), receiptStartZuluTime.ToString())
                        };
                        
                        var dataOrigin = GetDataOrigin(header, P1P2BasedModel.RecordList);

                        // Example: a receipt at 14:30 on a summer date has offset +2 and shifts to
                        // 12:30. It matches a log time of 12:05 because only year, month and hour
                        // are compared.
                        if (!CompareDates(receiptStartZuluTime, receiptDateWithOffsetApplied))
                        {
                            // RAM-clear receipts get only a warning and no retry with the other
                            // offset.
                            if (header.IsReceiptType(P1ContentType.RamClear))
                            {
                                AddValidationWarning(
                                    "Maybe the zulu time is not transmitted to TSE (special case for ram clear -> warning)",
                                    mismatchValues, dataOrigin);
                            }
                            else
                            {
                                // check if receipt was in wintertime, but summer time was active (or vice versa)
                                var correctOffset = 0;
                                if (timeOffset.Hours == 2)
                                {
                                    correctOffset = 1;
                                }
                                else if (timeOffset.Hours == 1)
                                {
                                    correctOffset = 2;
                                }

                                // Retry with the other offset: 2 becomes 1 and 1 becomes 2, e.g.
                                // 14:30 minus 1 gives 13:30. Any other offset leaves correctOffset
                                // at 0, so the unshifted date is compared.
                                receiptDateWithOffsetApplied = ApplyHourlyOffsetToDate(receiptDate, correctOffset * -1);

                                if (CompareDates(receiptStartZuluTime, receiptDateWithOffsetApplied))
                                {
                                    AddValidationWarning(
                                        "Zulu time is set, but the offset is set wrong (e. g. receipt was in wintertime, but summertime was set)",
                                       mismatchValues, dataOrigin);
                                }
                                else
                                {
                                    AddValidationError("Maybe the zulu time is not transmitted to TSE",
                                        mismatchValues, dataOrigin);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // conversion error, cannot do anything here -> other validation rules report this
                    }
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Maps an offset of one hour and of two hours to the two named values and everything else
        /// to Unknown. Only Hours is read, so a 1:30 offset also gives the first value.
        /// </summary>
        private static TimeName GetTimeNameByOffset(TimeSpan pOffset)
        {
            if (pOffset.Hours == 1)
            {
                return TimeName.SummerTime;
            }
            if (pOffset.Hours == 2)
            {
                return TimeName.WinterTime;
            }

            return TimeName.Unknown;
        }


        /// <summary>
        /// A negative hour count moves the date back, which is how the callers turn local time into
        /// UTC.
        /// </summary>
        private static DateTime ApplyHourlyOffsetToDate(DateTime pReceiptDate, int pOffsetHours)
        {
            return pReceiptDate.AddHours(pOffsetHours);
        }

        /// <summary>
        /// Two dates count as equal when year, month and hour agree; e.g. 12:05 and 12:55 on the
        /// same day match.
        /// </summary>
        private static bool CompareDates(DateTime pDateA, DateTime pDateB)
        {
            return pDateA.Year == pDateB.Year && pDateA.Month == pDateB.Month && pDateA.Hour == pDateB.Hour;
        }
    }
}
