/*
 * Turns a P1P2-based cash register journal into data series bucketed by time. GetModel casts the
 * base analyzer's Model to P1P2BasedModel, and GetQueryMode picks the field layout that record
 * contents are read with. Most analyses group the record list by header and call ReportProgress
 * once per group. They turn the header date into a bucket string with CreateDateByInterval and add
 * a value under a series key and that bucket in a DataPointList. CompletenessCheck and
 * DataQualityCheck instead pass lists of validation test types to RunValidationTestList, while
 * SecureState starts from the GetTaxesByClassification result and adds tax amounts read from TSE
 * log messages beside it.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;

using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.Helper;

using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.TaxrateClassification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.General;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using CytaNex.LogMessages.ApplicationData.Transaction;
using ConvertHelper = Common_Journal.Helper.Converter.ConvertHelper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Analysis
{
    /// <summary>
    /// Analyzer for P1P2-based journals. Each analysis groups records under their header and
    /// buckets them into intervals by the header date. Field indexes depend on whether the model is
    /// IXNOVIK or EjAll. A missing model or record list gives an empty result, not an error.
    /// </summary>
    public class P1P2ModelAnalyzer : ACashregisterJournalAnalyzer
    {
        #region Initialization

        #endregion

        #region Implementation of abstract method
        
        /// <summary>
        /// Counts header records per record type and date bucket. It reads the header list directly
        /// instead of grouping by header, so a header with no content records after it still
        /// counts.
        /// </summary>
        protected override DataPointList<string, string> GetCountByReceiptType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>(CreateAnalysisName("Anzahl der Aktionen","Bontyp", pPara.AnalysisInterval, pPara.InterpretationParameter.DateFilter));

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            // Only header records are taken here; the content records that belong to them are
            // never read by this analysis.
            P1P2BasedRecordList headerList = model.RecordList.GetRecordsByContentType(P2ContentType.Header);

            if (headerList == null)
            {
                return tempResult;
            }

            for (int idx = 0; idx < headerList.Count; idx++)
            {
                P1P2BasedRecord curModRecord = headerList[idx];
                // Progress is reported as a 1-based position out of the header count, so the last
                // header reports Count of Count.
                ReportProgress(idx + 1, headerList.Count);

                if (curModRecord != null)
                {
                    DateTime curDate = curModRecord.GetDate();

                    // A header without classification is still counted, under the enum name
                    // "Unknown", instead of being skipped as GetByProcessType does.
                    P1ContentType recType = P1ContentType.Unknown;

                    if (curModRecord.Classification != null)
                    {
                        recType = curModRecord.Classification.RecordType;
                    }

                    string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                    // The series key is the enum name of the record type and each header adds 1,
                    // so three headers of one type in one bucket give 3 for that key and bucket.
                    tempResult.AddOrAggregateByValueID(recType.ToString(), tempDateStr, 1);
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Sums payment amounts per payment type and article number for each date bucket. The date
        /// comes from the group's header, not from the payment record itself.
        /// </summary>
        protected override DataPointList<string, string> GetPaymentTypes(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>(CreateAnalysisName("Summe", "Zahlart", pPara.AnalysisInterval, pPara.InterpretationParameter.DateFilter));

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            // Each dictionary key is a header record and its value is the records that belong to
            // it. Dictionary enumeration order is not guaranteed, so groups need not be visited in
            // journal order.
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if(headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                // The pre-increment makes the reported position run from 1 to the group count.
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null)
                {
                    string curDate = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                    P1P2BasedRecordList contentList = headerGroup.Value;

                    if (contentList != null)
                    {
                        foreach (P1P2BasedRecord p1P2BasedRecord in contentList)
                        {
                            // Only records that IsAnyPayment reports as payments and that carry
                            // content take part; every other record of the group is passed over.
                            if (p1P2BasedRecord == null || !p1P2BasedRecord.IsAnyPayment() || p1P2BasedRecord.Content == null)
                            {
                                continue;
                            }

                            // GetQueryMode depends only on the model's type, so it gives the same
                            // answer for every record in a run.
                            QueryMode queryMode = GetQueryMode();

                            string payType;
                            string artikelNummer = "";
                            decimal betragZahlung = 0;

                            // Field order differs between the two record layouts. IXNOVIK stores
                            // payment type, article number and amount at indexes 2, 0 and 1, while
                            // the other layout stores type class, article number and amount at 0,
                            // 1 and 2.
                            if (queryMode == QueryMode.IXNOVIK)
                            {
                                payType = p1P2BasedRecord.Content.GetContentAsString(2);
                                artikelNummer = p1P2BasedRecord.Content.GetContentAsString(0);
                                betragZahlung = p1P2BasedRecord.Content.GetContentAsDecimal(1);
                            }
                            else
                            {
                                string payTypeClass = p1P2BasedRecord.Content.GetContentAsString(0);

                                // In EjAll the numeric type class is turned into "Bar", "Unbar" or
                                // "Unbekannt" by ResolveTypeClassEJALL.
                                payType = ResolveTypeClassEJALL(payTypeClass);

                                // For "Unbekannt" the article number stays empty and the amount
                                // stays 0, yet the record is still added below, under the key
                                // "Unbekannt:" with value 0.
                                if (payType != "Unbekannt")
                                {
                                    artikelNummer = p1P2BasedRecord.Content.GetContentAsString(1);

                                    betragZahlung = p1P2BasedRecord.Content.GetContentAsDecimal(2);
                                }
                            }

                            // Example: EjAll content "322", "5", "12.50" resolves to "Bar", giving
                            // the key "Bar:5" with amount 12.50 in the header's bucket. A second
                            // such payment in the same bucket goes to the same key.
                            tempResult.AddOrAggregateByValueID(payType + ":" + artikelNummer, curDate, betragZahlung);
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Sums each header group's taxes by tax classification and date bucket. Its series name is
        /// fixed and, unlike the counting analyses, names neither interval nor date filter.
        /// SecureState uses this result as its base.
        /// </summary>
        protected override DataPointList<string, string> GetTaxesByClassification(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>("Steuern nach Zeit und Steuersatzklasse");

            P1P2BasedModel model = GetModel();

            if(model == null)
            {
                return tempResult;
            }

            P1P2BasedRecordList recordList = model.RecordList;

            if(recordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = recordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null)
                {
                    DateTime curDate = header.GetDate();

                    P1P2BasedRecordList contentList = headerGroup.Value;

                    if (contentList != null)
                    {
                        // GetTaxesAggregatedByType yields one total per tax type name, taken over
                        // the records of this single header group only.
                        Dictionary<string, decimal> aggTaxes = contentList.GetTaxesAggregatedByType();

                        if (aggTaxes != null && aggTaxes.Count >= 1)
                        {
                            foreach (KeyValuePair<string, decimal> taxGroup in aggTaxes)
                            {
                                string taxType = taxGroup.Key;

                                // Empty type names are skipped, and so are zero totals below, so a
                                // receipt whose taxes for a type come to zero adds nothing for
                                // that type.
                                if (string.IsNullOrEmpty(taxType))
                                {
                                    continue;
                                }

                                decimal taxAmount = taxGroup.Value;

                                if(taxAmount == decimal.Zero)
                                {
                                    continue;
                                }

                                TaxClassification taxTypeCl = TaxClassification.Unknown;

                                try
                                {
                                    // Enum.Parse ignores case here. A name that matches no member
                                    // throws, the exception is swallowed and Unknown stays, so all
                                    // unrecognized names pool under "Unknown". A numeric string
                                    // parses to that number even when no member has it, and the
                                    // number then appears as the key.
                                    taxTypeCl = (TaxClassification)System.Enum.Parse(typeof(TaxClassification), taxType, true) ;
                                }
                                catch(Exception)
                                { }
                                                                
                                // The bucket depends only on the header date, so every tax of this
                                // receipt lands in the same bucket.
                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                tempResult.AddOrAggregateByValueID(taxTypeCl.ToString(), tempDateStr, taxAmount);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Counts classified headers per DSFinVK process type and date bucket; headers without
        /// classification are left out.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>(CreateAnalysisName("Anzahl", "ProcessTyp", pPara.AnalysisInterval, pPara.InterpretationParameter.DateFilter));

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    // ReceiptTypeToDSFinVKProcessType folds many record types into three process
                    // types, so several record types add to the same key.
                    DSFinVKProcessType dsfinVKPType = ReceiptTypeToDSFinVKProcessType(header.Classification.RecordType);

                    string tempDateStr = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                    tempResult.AddOrAggregateByValueID(dsfinVKPType.ToString(), tempDateStr, 1);
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Works like GetByProcessType but maps record types with ReceiptTypeToProcessDataType,
        /// which keeps Unknown separate instead of folding it into AVSonstige. The series name is
        /// fixed and names neither interval nor filter.
        /// </summary>
        protected override DataPointList<string, string> GetByProcessDataType(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>("Anzahl nach Zeit und Vorgangsdatentyp");

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    // The variable name is the same as in GetByProcessType, but here it holds an
                    // AoProcessDataType.
                    AoProcessDataType dsfinVKPType = ReceiptTypeToProcessDataType(header.Classification.RecordType);

                    string tempDateStr = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                    tempResult.AddOrAggregateByValueID(dsfinVKPType.ToString(), tempDateStr, 1);
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Counts LogMessageLink records per state text and date bucket, and keeps a running
        /// "Fehler" count beside them. A null parameter throws ArgumentNullException before the
        /// model is looked at.
        /// </summary>
        protected override DataPointList<string, string> GetTSEError(AnalyzeParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null)
                {
                    // Link records are picked out of the whole group, so each header adds one
                    // entry per link record it owns.
                    P1P2BasedRecordList logMsgLinkRecords = headerGroup.Value.GetRecordsByContentType(P2ContentType.LogMessageLink);
                    if (logMsgLinkRecords != null)
                    {
                        foreach (P1P2BasedRecord logMsgLinkRecord in logMsgLinkRecords)
                        {
                            if (logMsgLinkRecord != null && logMsgLinkRecord.Content != null)
                            {
                                string curDate = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                                // The state text is field 2 of the link record.
                                string state = logMsgLinkRecord.Content.GetContentAsString(2);

                                if (state != null)
                                {
                                    // Only space characters are removed, so "E 12" becomes "E12",
                                    // and a state made only of spaces becomes empty.
                                    state = state.Replace(" ", "");
                                }

                                // An empty or missing state counts under "Kein Fehler". Any other
                                // state counts once under "Fehler" here and once under its own
                                // text below, so per bucket the "Fehler" series equals the sum of
                                // all non-empty state series.
                                if (string.IsNullOrEmpty(state))
                                {
                                    state = "Kein Fehler";
                                }
                                else
                                {
                                    tempResult.AddOrAggregateByValueID("Fehler", curDate, 1);
                                }

                                tempResult.AddOrAggregateByValueID(state, curDate, 1);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Sums PLU quantities per PLU description and date bucket, with field 1 as the description
        /// and field 2 as the quantity. A null parameter throws; groups whose header lacks
        /// classification or whose record list is null are left out.
        /// </summary>
        protected override DataPointList<string, string> GetCountPlu(AnalyzeParameter pPara)
        {

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            DataPointList<string, string> ret = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return ret;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return ret;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;
                P1P2BasedRecordList recordsPerReceipt = headerGroup.Value;

                // The header must be classified even though only its date is used afterwards.
                if (header != null && header.Classification != null && recordsPerReceipt != null)
                {
                    P1P2BasedRecordList positionRecords = recordsPerReceipt.GetRecordsByContentType(P2ContentType.Plu);
                    if (positionRecords != null)
                    {
                        foreach (P1P2BasedRecord posRecord in positionRecords)
                        {
                            if (posRecord != null && posRecord.Content != null)
                            {
                                DateTime curDate = header.GetDate();

                                string pluBez = posRecord.Content.GetContentAsString(1);
                                // Quantities are added, not counted: two records with quantities 2
                                // and 3 under one description in one bucket give 5.
                                decimal pluCount = posRecord.Content.GetContentAsDecimal(2);

                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                ret.AddOrAggregateByValueID(pluBez, tempDateStr, pluCount);
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sums the sold amounts of PLU records per description and bucket. In both layouts the
        /// description is field 1 and the amount is field 4.
        /// </summary>
        protected override DataPointList<string, string> GetAmountPlu(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    P1P2BasedRecordList recordsPerHeader = headerGroup.Value.GetRecordsByContentType(P2ContentType.Plu);

                    if (recordsPerHeader != null)
                    {
                        foreach (P1P2BasedRecord posRecord in recordsPerHeader)
                        {
                            if (posRecord != null && posRecord.Content != null)
                            {
                                DateTime curDate = header.GetDate();

                                QueryMode model_type_ = GetQueryMode();

                                string pluBez = posRecord.Content.GetContentAsString(1);
                                // Field 4 is read whatever the query mode, so IXNOVIK and EjAll
                                // records are treated alike here.
                                decimal soldAmount = posRecord.Content.GetContentAsDecimal(4);

                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                tempResult.AddOrAggregateByValueID(pluBez, tempDateStr, soldAmount);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Sums department record amounts per department number and date bucket, reading field 1
        /// for the number and field 4 for the amount. Only IXNOVIK is handled. In EjAll mode the
        /// first department record under a classified header throws NotSupportedException, so an
        /// EjAll journal gives a result only when it has no such records.
        /// </summary>
        protected override DataPointList<string, string> GetAmountDirectDepartment(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    P1P2BasedRecordList recordsPerHeader = headerGroup.Value.GetRecordsByContentType(P2ContentType.Department);

                    if (recordsPerHeader != null)
                    {
                        foreach (P1P2BasedRecord posRecord in recordsPerHeader)
                        {
                            if (posRecord != null && posRecord.Content != null)
                            {
                                DateTime curDate = header.GetDate();

                                QueryMode model_type_ = GetQueryMode();

                                int depNumIdx = 2;

                                // The EjAll branch throws before any field is read, so the index
                                // that follows is only ever used in IXNOVIK mode.
                                switch (model_type_)
                                {
                                    case QueryMode.EjAll:
                                        {
                                            throw new NotSupportedException();
                                        }
                                    case QueryMode.IXNOVIK:
                                        depNumIdx = 1;
                                        break;
                                }

                                // In IXNOVIK mode this reads field 1, the department number, which
                                // becomes the series key as text.
                                string posDepNum = posRecord.Content.GetContentAsString(depNumIdx);

                                int posSoldIdx = 4;
                                switch (model_type_)
                                {
                                    case QueryMode.EjAll:
                                        {
                                            throw new NotSupportedException();
                                        }
                                    case QueryMode.IXNOVIK:
                                        posSoldIdx = 4;
                                        break;
                                    // Any mode other than IXNOVIK and EjAll is rejected, although
                                    // GetQueryMode only returns those two.
                                    default:
                                        {
                                            throw new ArgumentOutOfRangeException();
                                        }
                                }

                                // The amount from field 4 is added to whatever the same department
                                // and bucket already hold.
                                decimal amount = posRecord.Content.GetContentAsDecimal(posSoldIdx);
                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                tempResult.AddOrAggregateByValueID(posDepNum, tempDateStr, amount);
                            }
                        }
                    }
                }
            }

            return tempResult;

        }

        /// <summary>
        /// Counts department records per department name and date bucket. Unlike
        /// GetAmountDirectDepartment it supports both layouts.
        /// </summary>
        protected override DataPointList<string, string> GetCountDirectDepartment(AnalyzeParameter pPara)
        {
            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    P1P2BasedRecordList recordsPerHeader = headerGroup.Value.GetRecordsByContentType(P2ContentType.Department);

                    if (recordsPerHeader != null)
                    {
                        foreach (P1P2BasedRecord posRecord in recordsPerHeader)
                        {
                            if (posRecord != null && posRecord.Content != null)
                            {
                                DateTime curDate = header.GetDate();

                                QueryMode queryMode = GetQueryMode();

                                // The department name is read from index 2 for EjAll and from
                                // index 1 for IXNOVIK. Each record counts as 1, whatever quantity it
                                // carries.
                                int posName;

                                switch (queryMode)
                                {
                                    case QueryMode.EjAll:
                                        posName = 2;
                                        break;
                                    case QueryMode.IXNOVIK:
                                        posName = 1;
                                        break;
                                    default:
                                        {
                                            throw new ArgumentOutOfRangeException();
                                        }
                                }

                                string posDepName = posRecord.Content.GetContentAsString(posName);

                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                // Records from different receipts that share a department name and
                                // bucket accumulate under one key.
                                tempResult.AddOrAggregateByValueID(posDepName, tempDateStr, 1);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Runs the receipt-number and report-number progression tests through
        /// RunValidationTestList and returns that list. A null parameter throws, and a missing
        /// model or Validator gives an empty list.
        /// </summary>
        protected override DataPointList<string, string> CompletenessCheck(AnalyzeParameter pPara)
        {
            if(pPara == null)
            {
                throw new ArgumentNullException();
            }

            DataPointList<string, string> result = new DataPointList<string, string>();

            P1P2BasedModel journalModel = GetModel();

            if(journalModel == null || journalModel.Validator == null)
            {
                return result;
            }

            // The tests are passed as types, in this order, and RunValidationTestList works from
            // that list.
            List<Type> tests = new List<Type>()
            {
                typeof(ReceiptNumberProgressionTest), typeof(ReportNumberProgressionTest)
            };

            return RunValidationTestList(tests, pPara);
        }

        /// <summary>
        /// Puts journal-side and TSE-side tax figures into one result. It returns the
        /// GetTaxesByClassification series together with series named after each TSE tax
        /// classification plus "_TSE", and both use the same interval.
        /// </summary>
        protected override DataPointList<string, string> SecureState(AnalyzeParameter pPara)
        {
            if(pPara == null)
            {
                throw new ArgumentNullException();
            }

            DataPointList<string, string> ret = new DataPointList<string, string>();

            P1P2BasedModel journalModel = GetModel();

            // A missing model, or a model of another type, gives the empty result.
            if (journalModel == null)
            {
                return ret;
            }

            // Without log message links the method returns empty before any journal taxes are
            // computed.
            LogMessageLinkList logMsgLinks = journalModel.GetAllLogMessageLinks();

            if (logMsgLinks == null)
            {
                return ret;
            }

            // ret is replaced here, so the list created above is only returned by the early exits.
            ret = GetTaxesByClassification(pPara);

            // With no record list the taxes result, which is itself empty in that case, is
            // returned without any TSE values.
            if(journalModel.RecordList == null)
            {
                return ret;
            }

            for (int curIdx = 0; curIdx < logMsgLinks.Count; curIdx++)
            {
                LogMessageLink cur = logMsgLinks[curIdx];

                ReportProgress(curIdx, logMsgLinks.Count);

                // A null log message for a link is skipped by the check below.
                LogMessage curLogMsg = journalModel.AvailableSecurity.GetLogMessageByLink(cur);

                // Only transaction log messages pass. The nested checks then keep only finished
                // transactions whose process data type is Kassenbeleg and that carry invoice data
                // with a tax list.
                if(curLogMsg != null && curLogMsg.ApplicationData.CertifiedDataType == CytaNex.LogMessages.Meta.CertifiedDataType.LogTra)
                {
                    CertifiedDataTransaction curTransaction = curLogMsg.ApplicationData.CertifiedData
                        as CertifiedDataTransaction;

                    if(curTransaction != null)
                    {
                        if (curTransaction.OperationType == CytaNex.LogMessages.Helper.OperationType.FinishTransaction)
                        {
                            if (curTransaction.ProcessDataType != null)
                            {
                                if (curTransaction.ProcessDataType.AsEnum == AoProcessDataType.Kassenbeleg)
                                {
                                    InvoiceProcessData invoiceData = curTransaction.ProcessData as InvoiceProcessData;

                                    if(invoiceData != null)
                                    {
                                        if(invoiceData.Taxes != null)
                                        {
                                            // TSE amounts are bucketed by the log message's
                                            // LogTime, not by a journal header date. The bucket is
                                            // computed once per message and shared by all its
                                            // taxes.
                                            string tempDateStr = CreateDateByInterval(curLogMsg.ProtocolData.LogTime, pPara.AnalysisInterval);
                                            
                                            foreach(TaxAmount curTax in invoiceData.Taxes)
                                            {
                                                decimal amount = curTax.GrossAmount;
                                                // A tax with classification X gives the key "X_TSE",
                                                // beside the journal series "X" from
                                                // GetTaxesByClassification, and its GrossAmount is
                                                // added per bucket.
                                                string taxClass = curTax.TaxClassification.ToString() + "_TSE";
                                                ret.AddOrAggregateByValueID(taxClass, tempDateStr, amount);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Counts clerk sign-in headers per clerk and date bucket. Only headers of type ClerkSignIn
        /// or ClerkSignInSignOut count, and the content records of the group are not read.
        /// </summary>
        protected override DataPointList<string, string> GetLoginInfo(AnalyzeParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            // This is read before the model check. Without a model it would be EjAll, but the
            // method then returns empty anyway.
            QueryMode queryMode = GetQueryMode();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null)
                {
                    if (header.Classification.RecordType == P1ContentType.ClerkSignIn ||
                        header.Classification.RecordType == P1ContentType.ClerkSignInSignOut)
                    {
                        if (header.Content != null)
                        {
                            // Clerk ID and name are at indexes 4 and 5 in EjAll and at 0 and 1 in
                            // IXNOVIK. If the name is empty, the key is the ID alone; otherwise it
                            // is "ID: Name".
                            int idIndex = 4;
                            int nameIndex = 5;

                            if (queryMode == QueryMode.IXNOVIK)
                            {
                                idIndex = 0;
                                nameIndex = 1;
                            }

                            string User = header.Content.GetContentAsString(idIndex);
                            string Name = header.Content.GetContentAsString(nameIndex);
                            // Example: ID "7" with name "Clerk A" gives the key "7: Clerk A", and
                            // with an empty name the key is "7". Because the name is part of the
                            // key, one ID seen with two names yields two series.
                            string NameString = User;

                            if (!String.IsNullOrEmpty(Name))
                            {
                                NameString = User + ": " + Name;
                            }

                            string tempDateStr = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                            tempResult.AddOrAggregateByValueID(NameString, tempDateStr, 1);
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Collects firmware and TSE working-mode values from headers of type CashregisterInfo,
        /// with one series per content type name and date bucket. Values are stored with
        /// AddOrUpdateValue, not with the AddOrAggregateByValueID call that the counting analyses
        /// use.
        /// </summary>
        protected override DataPointList<string, string> GetCashregisterInfo(AnalyzeParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            QueryMode queryMode = GetQueryMode();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                if (header != null && header.Classification != null && header.Classification.RecordType == P1ContentType.CashregisterInfo)
                {
                    P1P2BasedRecordList contentList = headerGroup.Value;

                    if (contentList != null)
                    {
                        
                        // The bucket is computed once per header and shared by all its content
                        // records.
                        string tempDateStr = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                        foreach (P1P2BasedRecord p1P2BasedRecord in contentList)
                        {
                            if (p1P2BasedRecord == null || p1P2BasedRecord.Classification == null || p1P2BasedRecord.Content == null)
                            {
                                continue;
                            }

                            // The value stays 0 for a working-mode text that is neither "TSEMode"
                            // nor "SDMode".
                            decimal odValue = 0;

                            if (p1P2BasedRecord.Classification.ContentType == P2ContentType.ECRFirmware)
                            {
                                // The value is field 1 in IXNOVIK and field 0 in EjAll; the
                                // working-mode branch below makes the same choice.
                                int idIndex = 1;

                                if (queryMode == QueryMode.EjAll)
                                {
                                    idIndex = 0;
                                }

                                string clerk7ID = p1P2BasedRecord.Content.GetContentAsString(idIndex);

                                // The firmware text becomes the series value through
                                // ConvertHelper.StringToDecimal2.
                                odValue = ConvertHelper.StringToDecimal2(clerk7ID);
                            }
                            else if (p1P2BasedRecord.Classification.ContentType == P2ContentType.TSEWorkingMode)
                            {
                                int idIndex = 1;

                                if (queryMode == QueryMode.EjAll)
                                {
                                    idIndex = 0;
                                }

                                string tseMode = p1P2BasedRecord.Content.GetContentAsString(idIndex);

                                // The comparison is exact and case-sensitive: "TSEMode" gives 2,
                                // while "SDMode", "tsemode" or any other text gives 0.
                                if(tseMode == "TSEMode")
                                {
                                    odValue = 2;
                                }
                                else if(tseMode == "SDMode")
                                {
                                    odValue = 0;
                                }
                            }
                            else
                            {
                                // Other content types add nothing, so the only series keys here
                                // are "ECRFirmware" and "TSEWorkingMode".
                                continue;
                            }

                            tempResult.AddOrUpdateValue(p1P2BasedRecord.Classification.ContentType.ToString(), tempDateStr, odValue);
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Derives TSE capacity percentages from headers of type TSEInfo. It covers free disc
        /// space, signature counter, certificate expiry, registered clients and open transactions,
        /// each under a fixed series name per bucket. A null parameter throws before the model is
        /// looked at.
        /// </summary>
        protected override DataPointList<string, string> GetTSEInfo(AnalyzeParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();
            
            QueryMode queryMode = GetQueryMode();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                // Groups without a header or classification are skipped, as in the other
                // analyses.
                if (header != null && header.Classification != null && header.Classification.RecordType == P1ContentType.TSEInfo)
                {
                    P1P2BasedRecordList contentList = headerGroup.Value;

                    if (contentList != null)
                    {
                        string tempDateStr = CreateDateByInterval(header.GetDate(), pPara.AnalysisInterval);

                        foreach (P1P2BasedRecord p1P2BasedRecord in contentList)
                        {
                            if (p1P2BasedRecord == null || p1P2BasedRecord.Classification == null || p1P2BasedRecord.Content == null)
                            {
                                continue;
                            }

                            if (p1P2BasedRecord.Classification.ContentType == P2ContentType.FreeDiscSpace)
                            {
                                // For free disc space, EjAll reads field 2 as a number directly,
                                // while IXNOVIK reads field 1 as a ratio string and takes its
                                // GetPercentualDifference.
                                if(queryMode == QueryMode.EjAll)
                                {
                                    // The converted value is held in a long, so any fractional
                                    // part does not reach the result.
                                    long data = ConvertHelper.StringToDecimal(p1P2BasedRecord.Content.GetContentAsString(2));
                                    tempResult.AddOrUpdateValue("Discspace avail. %", tempDateStr, data);
                                }
                                else
                                {
                                    Ratio ratio = new Ratio(p1P2BasedRecord.Content.GetContentAsString(1));
                                    tempResult.AddOrUpdateValue("Discspace avail. %", tempDateStr, ratio.GetPercentualDifference());
                                }
                            }

                            // This if starts a new chain, so a FreeDiscSpace record, already
                            // handled above, matches none of its branches.
                            if (p1P2BasedRecord.Classification.ContentType == P2ContentType.SignatureCounter)
                            {
                                //"Signature creations avail. %"
                                Ratio ratio = new Ratio(p1P2BasedRecord.Content.GetContentAsString(1));
                                tempResult.AddOrUpdateValue("Signature creations avail. %", tempDateStr, ratio.GetPercentualDifference());
                            }
                            else if (p1P2BasedRecord.Classification.ContentType == P2ContentType.CertificateExpirationDate)
                            {
                                // (int)(5.5m * 365) truncates 2007.5 to 2007 days, which is the
                                // denominator of the ratio below.
                                int MaxTrackedDays = (int)(5.5m * 365);

                                DateTime Expiration = DateTime.MinValue;

                                string expirationDate = p1P2BasedRecord.Content.GetContentAsString(1);

                                if(queryMode == QueryMode.EjAll)
                                {
                                    // EjAll dates are split on '/' as month/day/year: the first
                                    // part is the month, the second the day and the third the
                                    // year. Non-numeric parts make int.Parse throw, and fewer than
                                    // three parts throw IndexOutOfRangeException.
                                    string[] splitted = expirationDate.Split('/');

                                    string day = splitted[1];
                                    string month = splitted[0];
                                    string year = splitted[2];

                                    Expiration = new DateTime(int.Parse(year), int.Parse(month), int.Parse(day));
                                }
                                else
                                {
                                    // IXNOVIK dates go through DateTime.Parse, which reads them in
                                    // the current culture's date format.
                                    Expiration = DateTime.Parse(expirationDate);
                                }

                                // The header date, not the current clock, is the reference point,
                                // so repeated runs over the same journal give the same values.
                                DateTime Now = header.GetDate();

                                // span.Days counts whole days truncated toward zero and is
                                // negative once the header date is past expiry; for example, 10.8
                                // days gives 10.
                                TimeSpan span = Expiration - Now;

                                // The remaining days are set against the 2007-day span, and
                                // GetPercentualValue of that ratio is stored as the certificate
                                // figure.
                                Ratio ratio = new Ratio(span.Days, MaxTrackedDays);
                                decimal availPerc = ratio.GetPercentualValue();

                                tempResult.AddOrUpdateValue("Certificate usage avail. %", tempDateStr, availPerc);
                            }
                            else if (p1P2BasedRecord.Classification.ContentType == P2ContentType.RegisteredClients)
                            {
                                //"Registered clients avail. %"
                                Ratio ratio = new Ratio(p1P2BasedRecord.Content.GetContentAsString(1));
                                decimal available = ratio.GetPercentualDifference();

                                tempResult.AddOrUpdateValue("Registered clients avail. %", tempDateStr, available);
                            }
                            else if (p1P2BasedRecord.Classification.ContentType == P2ContentType.OpenTransactions)
                            {
                                //"Open transactions avail. %"
                                Ratio ratio = new Ratio(p1P2BasedRecord.Content.GetContentAsString(1));
                                decimal available = ratio.GetPercentualDifference();

                                tempResult.AddOrUpdateValue("Open transactions avail. %", tempDateStr, available);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        /// <summary>
        /// Runs six data quality tests through RunValidationTestList. Only a missing model ends
        /// early, with an empty result.
        /// </summary>
        protected override DataPointList<string, string> DataQualityCheck(AnalyzeParameter pPara)
        {
            DataPointList<string, string> result = new DataPointList<string, string>();

            P1P2BasedModel journalModel = GetModel();

            if (journalModel == null)
            {
                return result;
            }

            List<Type> tests = new List<Type>()
            {
                typeof(DataClassificationTest), typeof(DataOriginTest), typeof(PositionTaxTest),
                typeof(ReceiptPaymentValidation), typeof(ReceiptSumTest), typeof(TaxrateClassificationTest)
            };

            return RunValidationTestList(tests, pPara);

        }

        /// <summary>
        /// Counts LogMessageLink records per log message name and date bucket. The header's
        /// classification is not checked, so groups of every record type take part.
        /// </summary>
        protected override DataPointList<string, string> TSETransactionUsage(AnalyzeParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            DataPointList<string, string> tempResult = new DataPointList<string, string>();

            P1P2BasedModel model = GetModel();

            if (model == null || model.RecordList == null)
            {
                return tempResult;
            }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> headerGroupedRecords = model.RecordList.GroupByHeader();

            if (headerGroupedRecords == null)
            {
                return tempResult;
            }

            int cur = 0;

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> headerGroup in headerGroupedRecords)
            {
                ReportProgress(++cur, headerGroupedRecords.Count);

                P1P2BasedRecord header = headerGroup.Key;

                P1P2BasedRecordList recordsPerReceipt = headerGroup.Value;

                if (recordsPerReceipt != null)
                {
                    P1P2BasedRecordList logMsgLinkRecords = recordsPerReceipt.GetRecordsByContentType(P2ContentType.LogMessageLink);
                    if (logMsgLinkRecords != null)
                    {
                        foreach (P1P2BasedRecord logMsgLinkRecord in logMsgLinkRecords)
                        {
                            if (logMsgLinkRecord != null && logMsgLinkRecord.Content != null)
                            {
                                DateTime curDate = header.GetDate();

                                // Field 0 holds the name used as the series key, and each link
                                // record adds 1 under it.
                                string logMsgName = logMsgLinkRecord.Content.GetContentAsString(0);

                                string tempDateStr = CreateDateByInterval(curDate, pPara.AnalysisInterval);

                                tempResult.AddOrAggregateByValueID(logMsgName, tempDateStr, 1);
                            }
                        }
                    }
                }
            }

            return tempResult;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Maps a record type to a DSFinVK process type. RegistrationReceipt and TableInvoice give
        /// Beleg, any type whose enum name contains "training" in any letter case gives AVTraining,
        /// and all others, Unknown included, give AVSonstige.
        /// </summary>
        private static DSFinVKProcessType ReceiptTypeToDSFinVKProcessType(P1ContentType pClass)
        {
            if (pClass == P1ContentType.RegistrationReceipt || pClass == P1ContentType.TableInvoice)
            {
                return DSFinVKProcessType.Beleg;
            }
            else if (pClass.ToString().ToLower().Contains("training"))
            {
                return DSFinVKProcessType.AVTraining;
            }

            return DSFinVKProcessType.AVSonstige;
        }

        /// <summary>
        /// Returns null when Model is null or is not a P1P2BasedModel. Every analysis treats that
        /// as having no data and returns its empty list.
        /// </summary>
        private P1P2BasedModel GetModel()
        {
            return this.Model as P1P2BasedModel;
        }

        /// <summary>
        /// Turns an EjAll payment type class text into a payment label. "322" gives "Bar" and "17"
        /// gives "Unbar", while "abc", "", null or a number too large for int give "Unbekannt".
        /// </summary>
        private static string ResolveTypeClassEJALL(string pTypeClass)
        {
            if (string.IsNullOrEmpty(pTypeClass))
            {
                return "Unbekannt";
            }

            int typeClass = 0;

            // int.Parse throws FormatException or OverflowException on bad input, and both are
            // caught. Leading and trailing blanks are allowed, so " 322 " still gives "Bar".
            try
            {
                typeClass = int.Parse(pTypeClass);
            }
            catch (Exception)
            {
                return "Unbekannt";
            }

            // Every parseable value other than 322, including 0 and negative numbers, gives
            // "Unbar".
            if (typeClass == 322)
            {
                return "Bar";
            }
            else
            {
                return "Unbar";
            }
        }

        /// <summary>
        /// Any model that is not an IXNOVIK instance, including a null model, is treated as EjAll.
        /// The field indexes in every analysis depend on this choice.
        /// </summary>
        private QueryMode GetQueryMode()
        {
            if (GetModel() is IXNOVIK.IXNOVIK)
            {
                return QueryMode.IXNOVIK;
            }
            else
            {
                return QueryMode.EjAll;
            }
        }

        /// <summary>
        /// Maps a record type to an AoProcessDataType for GetByProcessDataType. Unlike
        /// ReceiptTypeToDSFinVKProcessType, Unknown stays Unknown and TableBalanceChangedReceipt
        /// gets its own value, Bestellung. All remaining types give SonstigerVorgang.
        /// </summary>
        internal static AoProcessDataType ReceiptTypeToProcessDataType(P1ContentType pClass)
        {
            AoProcessDataType ret;

            // The receipt types map to Kassenbeleg, the same value that SecureState filters TSE
            // transactions on.
            if (pClass == P1ContentType.RegistrationReceipt || pClass == P1ContentType.TableInvoice)
            {
                //CompleteInvoice = 1,
                ret = AoProcessDataType.Kassenbeleg;
            }
            else if (pClass == P1ContentType.TableBalanceChangedReceipt)
            {
                //PartialInvoice = 2,
                ret = AoProcessDataType.Bestellung;
            }
            else if (pClass == P1ContentType.Unknown)
            {
                //Unknown = 0,
                ret = AoProcessDataType.Unknown;
            }
            else
            {
                //SystemProcess = 3,
                ret = AoProcessDataType.SonstigerVorgang;
            }

            return ret;
        }

        #endregion
    }
}
