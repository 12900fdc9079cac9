/*
 * Runs searches over the records of a P1P2BasedModel and returns a SearchResultList whose entries
 * each pair a data origin with a short display text. StartSearch_Sync is the entry point: it
 * rejects a null parameter, returns an empty list when the model is not a P1P2BasedModel, and
 * otherwise dispatches on SearchBy. Each search walks either the flat record list or the receipts
 * grouped under their header records, and reports progress through the base class as it goes.
 * Receipt-type matching depends partly on the names of P1ContentType members, so renaming them
 * changes the results.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using P1ContentType = Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.P1ContentType;
using P2ContentType = Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum.P2ContentType;
namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher
{
    public class P1P2BasedSearcher : AJournalModelSearcher
    {
        #region private helpers
        /// <summary>
        /// Returns null when the assigned model is of another type; StartSearch_Sync checks this
        /// once, so the private searches below assume a model is present.
        /// </summary>
        private P1P2BasedModel GetModel()
        {
            return Model as P1P2BasedModel;
        }

        /// <summary>
        /// Exactly these three P1 content types count as service records.
        /// </summary>
        private static bool RecordTypeIsAnyServiceType(P1ContentType pRecordType)
        {
            switch (pRecordType)
            {
                case P1ContentType.RAMAllocation:
                case P1ContentType.ConditionClear:
                case P1ContentType.SDMaintenance:
                    return true;
                default:
                    return false;
            }
        }

        private static bool RecordTypeIsAnyProgrammingType(P1ContentType pRecordType)
        {
            // Matches by enum member name: any P1ContentType whose name contains "setting", in any
            // letter case, counts as programming.
            var resultRecordString = pRecordType.ToString();
            return resultRecordString.ToLower().Contains("setting");
        }

        private static bool RecordTypeIsAnyRegistrationType(P1ContentType pRecordType)
        {
            // Registration covers registration, payout and pay-in/payout receipts as well as the
            // clerk sign-in and sign-out records.
            return pRecordType == P1ContentType.RegistrationReceipt || pRecordType == P1ContentType.PayoutReceipt || pRecordType == P1ContentType.PayinPayoutReceipt || pRecordType == P1ContentType.ClerkSignIn || pRecordType == P1ContentType.ClerkSignOut || pRecordType == P1ContentType.ClerkSignInSignOut;
        }

        private bool RecordTypeIsAnyReportType(P1ContentType pRecordType)
        {
            // Like the programming check, this relies on the member name containing "report" in
            // any letter case.
            var tmp = pRecordType.ToString();

            if(tmp.ToLower().Contains("report"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Turns the ReceiptMainType from the search parameter into a test on a header's P1 content
        /// type.
        /// </summary>
        private bool MatchRecordTypeWithReceiptMainType(P1ContentType pRecordType, ReceiptMainType pReceiptMainType)
        {
            switch (pReceiptMainType)
            {
                case ReceiptMainType.Unknown:
                    // Matches the enum's zero value as well as UnknownAdditionalInfo.
                    return pRecordType == 0 || pRecordType == P1ContentType.UnknownAdditionalInfo;
                case ReceiptMainType.Programming:
                    return RecordTypeIsAnyProgrammingType(pRecordType);
                case ReceiptMainType.Service:
                    return RecordTypeIsAnyServiceType(pRecordType);
                case ReceiptMainType.Registration:
                    return RecordTypeIsAnyRegistrationType(pRecordType);
                case ReceiptMainType.Report:
                    return RecordTypeIsAnyReportType(pRecordType);
                default:
                    // A new ReceiptMainType member needs its own case here, or every receipt-type
                    // search for it throws.
                    throw new ArgumentOutOfRangeException("pReceiptMainType", pReceiptMainType, null);
            }
        }
        #endregion

        public override SearchResultList StartSearch_Sync(AJournalModelSearchParameter pPara)
        {
            if (pPara == null) throw new ArgumentNullException("pPara");

            var result = new SearchResultList();
            if (GetModel() == null) return result;

            // Classification search is only reached through P1P2BasedSearchParameter; a base
            // parameter with SearchBy.ByClassification has no case in the switch below, so it goes
            // to the default and throws.
            if (pPara is P1P2BasedSearchParameter)
            {
                var para = pPara as P1P2BasedSearchParameter;
                if (para.SearchBy == SearchBy.ByClassification)
                {
                    result = SearchByClassification(para.Classification);
                    return result;
                }
            }

            // Each remaining mode reads its own field from the base parameter (ReceiptNumber,
            // Date, ReceiptTypeParameter or TableNumber); NotesExist reads none.
            switch (pPara.SearchBy)
            {
                case SearchBy.ByReceiptNumber:
                    result = SearchByReceiptNumber(pPara.ReceiptNumber);
                    break;
                case SearchBy.ByDate:
                    result = SearchByDate(pPara.Date);
                    break;
                case SearchBy.ByReceiptType:
                    result = SearchByReceiptType(pPara.ReceiptTypeParameter);
                    break;
                case SearchBy.NotesExist:
                    result = SearchNotesExists();
                    break;
                case SearchBy.ByTableNumber:
                    result = SearchByTableNumber(pPara.TableNumber);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result;
        }

        private SearchResultList SearchByTableNumber(long pTableNumber)
        {
            var results = new SearchResultList();
            // GroupByHeader pairs each header record with the record list of its receipt.
            var receiptInfoList = GetModel().RecordList.GroupByHeader();
            if (receiptInfoList != null)
            {
                int cnt = 0;
                foreach (var pair in receiptInfoList)
                {
                    // cnt++ passes the value before the increment, so progress starts at 0 here.
                    ReportProgress(cnt++, receiptInfoList.Count, results);
                    var info = pair.Key;
                    var records = pair.Value;
                    // Only receipts whose header reports itself as a table receipt are inspected.
                    if (info.IsTableReceipt())
                    {
                        // A table receipt with no table-number record yields 0, so a search for
                        // table 0 also returns those receipts.
                        var tableID = GetTableIDFromContent(records);

                        if (tableID == pTableNumber)
                        {
                            // This data origin carries only the header's original file, while the
                            // other searches build theirs with DataOriginCreator.
                            var sourceInfo = new DataOriginInfo()
                            {
                                OriginalFile = info.DataOrigin.OriginalFile
                            };

                            var text = info.GetDate() + " " + info.GetReceiptNumber() +" \n" + info.Classification.RecordType;
                            var result = new SearchResult(sourceInfo,text);
                            results.Add(result);
                        }
                        
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Scans the records in order and returns the content at index 0, read as a long, of the
        /// first record classified as TableNumber; if no such record exists, it returns 0.
        /// </summary>
        private static long GetTableIDFromContent(P1P2BasedRecordList pContent)
        {
            if (pContent != null)
            {
                foreach (var record in pContent)
                {
                    if ((record != null) && (record.Classification != null) && (record.Content != null) && (record.Classification.ContentType == P2ContentType.TableNumber))
                    {
                        return record.Content.GetContentAsLong(0);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// A zero P1 or P2 in pClassification means that part is not given, and with both zero
        /// nothing matches. For example, P1 = 0 and P2 = 5 returns every record whose P2 is 5,
        /// whatever its P1.
        /// </summary>
        public SearchResultList SearchByClassification(RecordClassification pClassification)
        {
            var resultList = new SearchResultList();

            if (pClassification == null) throw new ArgumentNullException("pClassification");

            var allRecords = GetModel().RecordList;
            var recordsCount = allRecords.Count;
            //iterate all records and check if any record matches the P1 and P2 given in the search parameter
            for (var i = 0; i < allRecords.Count; i++)
            {
                var record = allRecords[i];
                ReportProgress(i + 1, recordsCount, resultList);
                if (record != null && record.Classification != null)
                {
                    var dataOrigin = DataOriginCreator.CreateDataOriginFromRecord(record, allRecords);

                    //if both P1 and P2 are given..
                    if (pClassification.P1 != 0 && pClassification.P2 != 0)
                    {
                        if (record.Classification.P1 == pClassification.P1 && record.Classification.P2 == pClassification.P2)
                        {
                            var text = "record with P1 " + record.Classification.P1 + " P2 "+ record.Classification.P2;
                            var result = new SearchResult(dataOrigin, text);
                            resultList.Add(result);
                        }
                    }
                    //if only a P2 is given..
                    else if (pClassification.P1 == 0 && pClassification.P2 != 0)
                    {
                        if (record.Classification.P2 == pClassification.P2)
                        {
                            var text = "record with P1 " + record.Classification.P1 + " P2 "+ record.Classification.P2;
                            var result = new SearchResult(dataOrigin, text);
                            resultList.Add(result);
                        }
                    }
                    //else if only a P1 is given..
                    else if (pClassification.P2 == 0 && (pClassification.P1 != 0 && record.Classification.P1 == pClassification.P1))
                    {
                        var text = "record with P1 " + record.Classification.P1 + " P2 " + record.Classification.P2;
                        var result = new SearchResult(dataOrigin, text);
                        resultList.Add(result);
                    }
                }
            }

            return resultList;
        }

        //search by date.. any record that is also a header will be taken into account when ignoring time!
        private SearchResultList SearchByDate(DateTime pDate)
        {
            var results = new SearchResultList();

            // Unlike the grouped searches, this one accepts a null model or a null record list and
            // returns an empty list.
            var model = GetModel();
            if (model == null) return results;

            var allRecords = model.RecordList;
            if (allRecords == null) return results;

            for (var i = 0; i < allRecords.Count; i++)
            {
                var record = allRecords[i];
                ReportProgress(i + 1, allRecords.Count, results);
                // Only header records are tested; the other records of a receipt add no results.
                if (record != null && record.IsHeader())
                {
                    var recordDate = record.GetDate();
                    var recordNumber = record.GetReceiptNumber();
                    if(recordDate.Year == pDate.Year && recordDate.Month == pDate.Month && recordDate.Day == pDate.Day)
                    {
                        var sourceInfo = DataOriginCreator.CreateDataOriginFromRecord(record, allRecords);
                        // The display text is '#', then the receipt number, then the date in the
                        // current culture's short date format.
                        var result = new SearchResult(sourceInfo, "#"+recordNumber + " " + recordDate.ToShortDateString());
                        results.Add(result);
                    }
                }
            }

            return results;
        }

        private SearchResultList SearchByReceiptType(ReceiptTypeSearchParameter pPara)
        {
            var results = new SearchResultList();

            var model = GetModel();
            var records = model.RecordList.GroupByHeader();
            // Returns null rather than an empty list when GroupByHeader returns null, so callers
            // of StartSearch_Sync must allow for a null result.
            if (records == null) return null;
            var cnt = 0;
            foreach (var pair in records)
            {
                ReportProgress(cnt = cnt + 1, records.Count, results);
                var key = pair.Key;
                // Only the header's record type is compared, through
                // MatchRecordTypeWithReceiptMainType.
                if (key != null && key.Classification != null && MatchRecordTypeWithReceiptMainType(key.Classification.RecordType,pPara.ReceiptMainType))
                {
                    var sourceInfo = DataOriginCreator.CreateDataOriginFromRecord(key, model.RecordList);
                    var text = key.GetDate() + " #" + key.GetReceiptNumber() + "\n";
                    text += key.Classification.RecordType;
                    var result = new SearchResult(sourceInfo, text);
                    results.Add(result);
                }
            }

            return results;
        }

        private SearchResultList SearchByReceiptNumber(long pNumber)
        {
            var results = new SearchResultList();

            var model = GetModel();
            if (model == null) return results;

            var allRecords = model.RecordList;
            if (allRecords == null) return results;

            for (var i = 0; i < allRecords.Count; i++)
            {
                var record = allRecords[i];
                ReportProgress(i, allRecords.Count, results);
                // Every header with that number yields its own result, so receipts that share a
                // number are all returned.
                if (record != null && (record.IsHeader() && record.GetReceiptNumber() == pNumber))
                {
                    var sourceInfo = DataOriginCreator.CreateDataOriginFromRecord(record, allRecords);

                    var type = "";
                    if (record.Classification != null)
                    {
                        // The display text is just the record type name, or empty when the header
                        // has no classification.
                        type = record.Classification.RecordType.ToString();
                    }
                    var result = new SearchResult(sourceInfo, type);
                    results.Add(result);
                }
            }

            return results;
        }

        private SearchResultList SearchNotesExists()
        {
            var results = new SearchResultList();
            var allRecords = GetModel().RecordList;
            for (var i = 0; i < allRecords.Count; i++)
            {
                var record = allRecords[i];
                ReportProgress(i + 1, allRecords.Count, results);
                // Every record is checked, not just headers, so one receipt can yield several
                // results when more than one of its records carries notes.
                if (record != null && record.Notes != null && record.Notes.Count > 0)
                {
                    var sourceInfo = DataOriginCreator.CreateDataOriginFromRecord(record, allRecords);
                    var text = record.Notes.ToString();
                    var result = new SearchResult(sourceInfo, text);
                    results.Add(result);
                }
            }
            return results;
        }
    }

    /// <summary>
    /// Adds the P1/P2 classification that SearchByClassification needs; only this parameter type
    /// enables that search.
    /// </summary>
    public class P1P2BasedSearchParameter : AJournalModelSearchParameter
    {
        public RecordClassification Classification { get; set; }
    }
}
