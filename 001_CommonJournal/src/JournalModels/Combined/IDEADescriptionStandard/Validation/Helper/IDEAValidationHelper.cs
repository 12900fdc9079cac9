using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper
{
    /// <summary>
    /// Helper-Class for computing IDEA-Validation-Logic
    /// </summary>
    public static class IDEAValidationHelper
    {
        /// <summary>
        /// Tests if a given report-row is an preceding report. Meaning, this report will be deleted later. A report us resetted, when 
        /// another report with the same identifier and same origin, but with a incremented interval is available.
        /// </summary>
        /// <param name="pReportRow">the report-row</param>
        /// <param name="pReportTable">the table with all monitored reports.</param>
        /// <returns><value>true</value> if the given report-row is a preceding report.</returns>
        public static bool IsTemporaryReport(ReportRow pReportRow, ReportTable pReportTable)
        {
            if(pReportRow == null)
            {
                throw new ArgumentNullException(nameof(pReportRow));
            }
            //
            // get the index of the current report
            int idx = pReportTable.Rows.IndexOf(pReportRow);
            //
            // if this index is not existing, i.e. the specified reportRow doesn't belong to this table.
            if (idx == -1)
            {
                // The row is located by reference in the table, and one that is not in the table
                // is rejected rather than treated as not temporary.
                throw new Exception("the reportRow does not belong the this reportTable");
            }
            //
            // check every single row that is younger, i.e. the index is one higher
            if (pReportTable.Rows != null)
            {
                // Only rows after this one in table order count, so a report can only be
                // superseded by a later row. A later row with the same interval, mode, type and
                // ReportID makes this one temporary.
                for (int i = idx + 1; i < pReportTable.Rows.Count; i++)
                {
                    // get the younger row
                    ReportRow rowToCheck = pReportTable.GetRowByIndex(i);
                    //
                    if(rowToCheck != null)
                    {
                        // test if this report has the same type
                        if (IsSameReportType(rowToCheck, pReportRow) && rowToCheck.ReportID == pReportRow.ReportID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Tests if the two specified rows have the same type.
        /// This means, that the first two parameters of an <seealso cref="AMDIDEATable{TRow}"/> named <paramref name="pReportRowA"/> and
        /// <paramref name="pReportRowB"/> are identical.
        /// </summary>
        /// <param name="pReportRowA">the first row</param>
        /// <param name="pReportRowB">the second row</param>
        /// <returns><value>true</value> if the both rows have the same type.</returns>
        private static bool IsSameReportType(ReportRow pReportRowA, ReportRow pReportRowB)
        {
            if (pReportRowA == null)
                throw new ArgumentNullException(nameof(pReportRowA));
            //
            if (pReportRowB == null)
                throw new ArgumentNullException(nameof(pReportRowB));
            //
            return pReportRowA.Interval == pReportRowB.Interval 
                       && pReportRowA.ReportMode == pReportRowB.ReportMode 
                       && pReportRowA.ReportType == pReportRowB.ReportType;
        }
        /// <summary>
        /// Realizes a test from a bunch of unsorted numbers, i.e <paramref name="pNumbers"/>.
        /// Sort them ascending and count the number for every single number.
        /// Afterwards, fill the gaps of all aggregated numbers. An example:
        /// <code>
        ///     pNumbers :=  {1,2,3,6,8}
        ///     stageA   :=  {1,1,1,1,1}
        ///     stageB   :=  {1,1,1,0,0,1,0,1}
        /// </code>
        /// Test the stageC from here on and report all anomalies.
        /// </summary>
        /// <param name="pNumbers"></param>
        /// <returns></returns>
        public static Dictionary<long, int> DoNumberProgressionTest(List<long> pNumbers)
        {
            if(pNumbers == null)
                throw new ArgumentNullException(nameof(pNumbers));
            //
            Dictionary<long, int> ret = new Dictionary<long, int>();
            // An empty list returns an empty dictionary, meaning no anomalies, rather than failing
            // on the gap fill.
            if(pNumbers.Count > 0)
            {
                //
                // aggregate numbers and fill the gaps
                Dictionary<long, int> stageB = FillGapsOfAggregatedNumbers(AggregateNumbers(pNumbers));
                //
                // sort the stage B
                IOrderedEnumerable<KeyValuePair<long, int>> stageC = stageB.OrderByDescending(pair => pair.Key);
                // 
                //
                // do the test with numbers of the tableNumbers
                int test = 0;
                // Numbers are walked from highest to lowest, and "test" holds the highest count
                // seen so far among higher numbers. Any number whose count is below that is
                // reported with the count it fell short of. Example: {1,2,3,6,8} becomes counts
                // 1,1,1,0,0,1,0,1 for 1..8. Walking down from 8 sets test to 1, so 7, 5 and 4 are
                // reported with value 1, and the gaps show up as errors. With {1,1,2}, number 2
                // sets test to 1 and number 1 has count 2, which only raises test, so nothing is
                // reported.
                foreach (var kvp in stageC)
                {
                    //
                    // number appears multiple times
                    if (kvp.Value < test)
                    {
                        // this is the error
                        ret.Add(kvp.Key, test);
                    }
                    else
                    {
                        //
                        // set the new test-value
                        test = kvp.Value;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Fills the gaps of a given aggregated number-field.
        /// </summary>
        /// <param name="pAggregatedNumbers">aggregated numbers, if the numbers would be <value>{1, 1, 3, 4, 6}</value>, it should look like <value>{1,2,1,1,0,1}</value></param>
        /// <returns>filled gaps. {1,2,1,1,0,1}</returns>
        private static Dictionary<long, int> FillGapsOfAggregatedNumbers(Dictionary<long, int> pAggregatedNumbers)
        {
            Dictionary<long, int> ret = new Dictionary<long, int>();
            if(pAggregatedNumbers == null)
                return ret;
            //
            // get the highest and lowest number
            long lowestNumber = GetLowestNumber(pAggregatedNumbers.Keys.ToList());
            long highestNumber = GetHighestNumber(pAggregatedNumbers.Keys.ToList());
            //
            // fill the gaps
            for (long currentNumber = lowestNumber; currentNumber <= highestNumber; currentNumber++)
            {
                // if the current number isn't in the dictionary, add it with a fresh counter
                if (!pAggregatedNumbers.ContainsKey(currentNumber))
                {
                    ret.Add(currentNumber, 0);
                    continue;
                }
                //
                // add to return
                ret.Add(currentNumber, pAggregatedNumbers[currentNumber]);
            }
            //
            return ret;
        }
        /// <summary>
        /// Aggregates all numbers contained int <paramref name="pNumbers"></paramref>
        /// </summary>
        /// <param name="pNumbers">the numbers to be aggregated</param>
        /// <returns>the numbers, including they aggregation-result.</returns>
        public static Dictionary<long, int> AggregateNumbers(List<long> pNumbers)
        {
            Dictionary<long, int> ret = new Dictionary<long, int>();
            if(pNumbers != null)
            {
                foreach (var currentNumber in pNumbers)
                {
                    //
                    // i. e. there is already a number like that in the dictionary. increment the aggregation-count
                    if (ret.ContainsKey(currentNumber))
                    {
                        ret[currentNumber]++;
                    }
                    else
                    {
                        // there is no number like in the list, so add a new entry
                        // with an aggregation-count of 1
                        ret.Add(currentNumber, 1);
                    }
                }
            }
            //
            return ret;
        }
        /// <summary>
        /// Gets the lowest number that is in the collection of a unsorted list of numbers.
        /// </summary>
        /// <param name="pNumbers">a collection of numbers, the are sorted ascending</param>
        /// <returns>the lowest number that can be found</returns>
        public static long GetLowestNumber(List<long> pNumbers)
        {
            // Both a null and an empty list yield 0, so the caller cannot tell "no numbers" apart
            // from a lowest value of 0.
            long ret = 0;
            if(pNumbers != null)
            {
                if (pNumbers.Any())
                {
                    // This sorts the caller's list in place. Callers here pass a fresh ToList()
                    // copy, so the dictionary keys are not reordered.
                    pNumbers.Sort();
                    ret = pNumbers[0];
                }
            }
            return ret;
        }
        /// <summary>
        /// Gets the highest number.
        /// </summary>
        /// <param name="pAllIDs">list of all IDs</param>
        /// <returns>the id that is the highest</returns>
        public static long GetHighestNumber(List<long> pAllIDs)
        {
            long ret = 0;
            //
            // sort the list at first
            pAllIDs.Sort();
            //
            if (pAllIDs.Any())
            {
                ret = pAllIDs[pAllIDs.Count - 1];
            }
            return ret;
        }
        /// <summary>
        /// Builds the turnover-sum over a collection of receipts
        /// </summary>
        /// <param name="pReceipts">the receipts</param>
        /// <returns>the sum</returns>
        public static Decimal BuildTurnOverSumOverReceipts(List<ReceiptRow> pReceipts)
        {
            Decimal ret= new Decimal();
            if(pReceipts != null)
            {
                foreach (var row in pReceipts)
                {
                    if(row != null)
                    {
                        ret += row.TotalTurnover;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns if the specified taxRow is relevant to the turnover. This means, if the specified taxRow belongs to a receipt, that has <i>IsTaxable==false</i> .
        /// </summary>
        /// <param name="pTaxRowTable">the taxRow to be examined.</param>
        /// <param name="pModel">the model, containing a list of all receipts.</param>
        /// <returns><value>true</value> if the given taxRow is relevant to the turnover [&lt;=&gt; its receipt is not taxable.], otherwise <value>false</value></returns>
        public static bool TaxRowIsTurnoverRelevant(TaxRow pTaxRowTable, EVVAVEXDataModel pModel)
        {
            if(pTaxRowTable == null || pModel == null || pModel.ReceiptTable == null)
                return false;
            //
            // get the receipt
            ReceiptRow receipt = pModel.ReceiptTable.GetRowByPrimaryKey(pTaxRowTable.FkReceiptID);
            //
            return receipt != null && !receipt.IsTaxableReceipt;
        }
        /// <summary>
        /// Do a one-by-one comparison of the primary-object. This should be done against the object that is supposed to be the original.
        /// </summary>
        /// <param name="pB">the object that is beeing compared to the original.</param>
        /// <param name="pA">the object that is supposed to be the original.</param>
        /// <returns></returns>
        public static bool TaxRowsAreEqual(TaxRow pB, TaxRow pA)
        {
            if (pA == null && pB != null)
                return false;
            //
            if (pA != null && pB == null)
                return false;
            //
            if (pA == null && pB == null)
                return false;
            //
            return pB.GrossAmount == pA.GrossAmount &&
                   pB.NetAmount == pA.NetAmount &&
                   pB.TaxAmount == pA.TaxAmount;
        }
        /// <summary>
        /// Gets the receipt-by-identifier.
        /// </summary>
        /// <param name="pForeignKey">the foreign-key</param>
        /// <param name="pModel">the model</param>
        /// <returns>the row or <value>null</value>, if it has not been found</returns>
        public static ReportRow GetReportByReceiptIdentifier(Int64 pForeignKey, EVVAVEXDataModel pModel)
        {
            if (pModel == null)
            {
                throw new ArgumentNullException(nameof(pModel));
            }
            //
            return pModel.ReportTable.GetRowByForeignKey(pForeignKey);
        }
        /// <summary>
        /// Determines if the given receiptID <paramref name="pBelongsToReceiptID"/> and a bunch of other parameters are pointing to
        /// a receipt that is a report.
        /// </summary>
        /// <param name="pBelongsToReceiptID">the receipt id, the refReceiptID is pointing to</param>
        /// <param name="pDate">the date of the refReceiptID_Date</param>
        /// <param name="pModelReceipt">the table with all receipts in it. i. e. this is a all-receipts-table</param>
        /// <returns>true, if that receipt is pointing to a report. otherwise false.</returns>
        public static bool ReceiptIDBelongsToReport(long pBelongsToReceiptID, DateTime pDate, ReceiptTable pModelReceipt)
        {
            // A receipt id of 0 is treated as "no reference" and never resolves to a report.
            if (pModelReceipt == null || pBelongsToReceiptID == 0)
            {
                return false;
            }
            //
            return IsReport(pModelReceipt.GetRowByIdentifier(pBelongsToReceiptID, pDate, 0));
        }
        /// <summary>
        /// Filters all reports from the <seealso cref="ReceiptTable"/>.
        /// The result is an ordinary list, that is not connected with the original table anymore.
        /// </summary>
        /// <param name="pModelReceiptReceiptTable">the reciept-table to read the reports from.</param>
        /// <returns>a list with all reports.</returns>
        public static List<ReceiptRow> FilterReports(ReceiptTable pModelReceiptReceiptTable)
        {
            List<ReceiptRow> ret = new List<ReceiptRow>();
            if (pModelReceiptReceiptTable != null)
            {
                if (pModelReceiptReceiptTable.Rows != null)
                {
                    foreach (var row in pModelReceiptReceiptTable.Rows)
                    {
                        if(row != null)
                        {
                            if (row.ReceiptType == ReceiptType.AnyReport)
                            {
                                ret.Add(row);
                            }
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Determines if the specified receipt is a report.
        /// </summary>
        /// <param name="pCurrent">the receipt row</param>
        /// <returns><value>true</value> if the specified receipt is a report. A report means that the <see cref="ReceiptRow.ReceiptType"/> is <see cref="ReceiptType.AnyReport"/> otherwise <value>false</value> .</returns>
        public static bool IsReport(ReceiptRow pCurrent)
        {
            return pCurrent != null && pCurrent.ReceiptType == ReceiptType.AnyReport;
        }
        /// <summary>
        /// Goes backward the receipt-table and gets a list of all relevant receipts.
        /// </summary>
        /// <param name="pReportRow">the report-row</param>
        /// <param name="pReceiptTable">the receipt-table with all receipts</param>
        /// <param name="pReportTable">the report-table with all reports</param>
        /// <returns>the list of all receipts that are relevant for a given report</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="pReportRow"/> or <paramref name="pReceiptTable"/> are <value>null</value></exception>
        /// <exception cref="ArgumentException">if the receipt-table contains no receipts</exception>
        public static List<ReceiptRow> GetReportRelevantReceipts(ReportRow pReportRow, ReceiptTable pReceiptTable, ReportTable pReportTable)
        {
            if (pReportRow == null)
            {
                throw new ArgumentNullException(nameof(pReportRow));
            }
            if (pReceiptTable == null)
            {
                throw new ArgumentNullException(nameof(pReceiptTable));
            }
            List<ReceiptRow> relevantReceipts = new List<ReceiptRow>();
            //
            // get some values from the current report-row
            ReportType reportType = pReportRow.ReportType;
            int reportInterval = pReportRow.Interval;
            //
            // not relevant in IDEA-paket 1.4
            if (pReportRow.ReportMode == ReportMode.Unknown)
            {
                return relevantReceipts;
            }
            //
            // has always to be one or higher, otherwise never been initialized.
            if (reportInterval == 0)
            {
                return relevantReceipts;
            }
            //
            // no report type
            if (reportType == ReportType.Unknown)
            {
                return relevantReceipts;
            }
            //
            // no receipts
            if (pReceiptTable.Rows == null || pReceiptTable.Rows.Count < 1)
            {
                // Unlike the earlier early returns, an empty receipt table throws instead of
                // returning an empty list.
                throw new ArgumentException("ReceiptTable is empty");
            }
            //
            // get the referenced receipt
            ReceiptRowList receipts = pReceiptTable.Rows;
            // The report is tied to its receipt through FkReceipt, and the walk is positioned on
            // that receipt's index in the list.
            ReceiptRow refReceipt = pReceiptTable.GetRowByPrimaryKey(pReportRow.FkReceipt);
            //
            // receipt is not existing, don't run.
            if(refReceipt == null)
            {
                return relevantReceipts;
            }
            //
            // go in descending order from this element.
            // through the table
            int idx = receipts.IndexOf(refReceipt) - 1;
            long referenceReportID = pReportRow.ReportID;
            // The walk starts one row before the report's own receipt and moves toward older rows.
            // If the report receipt is the first row, idx is -1 and nothing is collected.
            for (int i = idx; i >= 0; i--)
            {
                // get curret row
                ReceiptRow currentRow = receipts[i];
                //
                // report found
                if (IsReport(currentRow))
                {
                    // ok, is existing
                    ReportRow currentReportInReportTable = pReportTable.GetRowByForeignKey(currentRow.PkID);
                    //
                    if(currentReportInReportTable == null)
                    {
                        // this receipt points to a nonexisting report in the report-row. continue anyway...
                        continue;
                    }
                    //
                    // is not a Z-report, don't this one
                    if (currentReportInReportTable.ReportMode != ReportMode.Z)
                    {
                        continue;
                    }
                    //
                    // get essential values
                    long currentReportID = currentReportInReportTable.ReportID;
                    // This is the interval distance from the examined report back to this earlier
                    // Z report. A value of 1 means it is the directly preceding interval.
                    int currentInterval = pReportRow.Interval - currentReportInReportTable.Interval;
                    //
                    // if the type of the report is different or if the current report has a different reportID
                    // and the interval-difference is not 1, break out because we have already found the first 
                    // not relevant report. All other reports are no more to be taken into consideration
                    if (currentReportID != referenceReportID && 
                        currentInterval != 1 && 
                        currentReportInReportTable.ReportMode == ReportMode.Z &&
                        currentReportInReportTable.ReportType == reportType)
                    {
                        break;
                    }
                    else
                    {
                        referenceReportID = currentReportID;
                    }
                }
                //
                // skip missing rows, all receipts for higher intervals and taxable receipts without cashflow.
                else if (currentRow == null || pReportRow.Interval > 1 || currentRow.IsTaxableReceipt && currentRow.TotalCashflow == 0)
                {
                    continue;
                }
                //
                // add the row to the list of relevant receipts
                relevantReceipts.Add(currentRow);
            }
            //
            return relevantReceipts;
        }
        /// <summary>
        /// Compares the type of the report of the current element of the <seealso cref="ReportTable"/> with the specified report <paramref name="pReportRow"/>.
        /// </summary>
        /// <param name="pCurrentInReportRowTable">the current report-row in the report-table</param>
        /// <param name="pReportRow">the report to examine.</param>
        /// <returns><value>true</value> if the type of the current table-element is the same as the type of the specified report-row.</returns>
        public static bool ReportIsSameType(ReportRow pCurrentInReportRowTable, ReportRow pReportRow)
        {
            return pCurrentInReportRowTable.Interval == pReportRow.Interval &&
                   pCurrentInReportRowTable.ReportMode == pReportRow.ReportMode &&
                   pCurrentInReportRowTable.ReportType == pReportRow.ReportType;
        }

        /// <summary>
        /// Groups a bunch of specified <see cref="CashflowRow"/>s by the <seealso cref="CashflowRow.FkReceiptID"/>-Links.
        /// </summary>
        /// <param name="pRows">the rows.</param>
        /// <returns>a <see cref="Dictionary{TKey,TValue}"/>, TKey is the <see cref="ReceiptRow.PkID"/> and the TValue are all belonging <see cref="CashflowRow"/>s.</returns>
        public static Dictionary<long, List<CashflowRow>> GroupPaymentRowsByReceipt(List<CashflowRow> pRows)
        {
            Dictionary<long, List<CashflowRow>> ret = new Dictionary<long, List<CashflowRow>>();
            //
            if(pRows == null)
            {
                return ret;
            }
            //
            // fill dictionary.
            foreach (var payment in pRows)
            {
                if(payment != null)
                {
                    // Rows are grouped by their receipt key in the order they are met. Null rows
                    // are dropped.
                    if (ret.ContainsKey(payment.FkReceiptID))
                    {
                        ret[payment.FkReceiptID].Add(payment);
                    }
                    else
                    {
                        ret.Add(payment.FkReceiptID, new List<CashflowRow>()
                        {
                            payment
                        }
                        );
                    }
                }
            }
            //
            return ret;
        }
        /// <summary>
        /// Sums up all amounts of the payment-rows given in the list <paramref name="pRows"/>.
        /// </summary>
        /// <param name="pRows">a list of payment rows.</param>
        /// <returns>the sum of the single amounts</returns>
        public static decimal SumUpPaymentRows(List<CashflowRow> pRows)
        {
            decimal ret = new decimal();
            //
            if (pRows != null)
            {
                foreach (var cashflow in pRows)
                {
                    // Unlike the other sums, null entries here are not skipped.
                    ret += cashflow.Amount;
                }
            }
            return ret;
        }
        /// <summary>
        /// Creates a new row <see cref="TaxRow"/> by the given <paramref name="pBelongingRows"/> list.
        /// </summary>
        /// <param name="pBelongingRows">a list of <see cref="TaxRow"/>s that contains a bunch of tax-rows.</param>
        /// <returns>a new <see cref="TaxRow"/> by the given parameters.</returns>
        public static TaxRow AggregateTaxRows(List<TaxRow> pBelongingRows)
        {
            if (pBelongingRows == null || pBelongingRows.Count < 1)
                return null;
            //
            TaxRow ret = new TaxRow(pBelongingRows[0].DateTime, pBelongingRows[0].DataOrigin, null);
            bool rateSet = false;
            //
            foreach (var current in pBelongingRows)
            {
                if(current != null)
                {
                    //
                    // has to be the same tax-rate also. tax0 can't be summin up with taxB.
                    if (rateSet && ret.Rate != current.Rate)
                    {
                        throw new ArgumentException("rows that has to be aggregated into one row containing multiple tax-rates.");
                    }
                    //
                    // sum it up
                    ret.GrossAmount += current.GrossAmount;
                    ret.NetAmount += current.NetAmount;
                    ret.TaxAmount += current.TaxAmount;
                    // The rate is copied after the check, so the first non-null row sets the rate
                    // that later rows must match.
                    ret.Rate = current.Rate;
                    rateSet = true;
                }
            }
            //
            return ret;
        }
        /// <summary>
        /// Compares two tax-rows by all of their amount-attributes, i.e. <seealso cref="TaxRow.GrossAmount"/>, <seealso cref="TaxRow.NetAmount"/>, 
        /// <seealso cref="TaxRow.TaxAmount"/>. This method should be used after a taxrate-calculation has been made. Otherwise, there
        /// could be two rows that are containing the same tax-rate, but witch different values in the amounts (gross, net). 
        /// </summary>
        /// <param name="pA">row-object A</param>
        /// <param name="pB">row-object B</param>
        /// <returns></returns>
        // ReSharper disable once CodeAnnotationAttributeFixer
        public static decimal CompareTaxRows(TaxRow pA, TaxRow pB)
        {
            //
            // compare by gross
            if(pA.GrossAmount != pB.GrossAmount)
            {
                // The returned value is a signed difference rather than -1, 0 or 1. Only its sign
                // is meant as the ordering. Gross is compared first, then net, then tax.
                return pA.GrossAmount - pB.GrossAmount;
            }
            //
            // compare by net
            if (pA.NetAmount != pB.NetAmount)
            {
                return pA.NetAmount - pB.NetAmount;
            }
            //
            // compare by taxamount
            if (pA.TaxAmount != pB.TaxAmount)
            {
                return pA.TaxAmount - pB.TaxAmount;
            }
            //
            return 0.0M;
        }
        /// <summary>
        /// Compares gross only in order to find the tax-rates that differs from the given. The given should be the original standard-
        /// rate. The other tax-rates can be proven with this.
        /// </summary>
        /// <param name="pA"></param>
        /// <param name="pB"></param>
        /// <returns></returns>
        public static decimal CompareTaxRows_GrossOnly(TaxRow pA, TaxRow pB)
        {
            //
            // compare by gross
            if (pA.GrossAmount != pB.GrossAmount)
            {
                // Only the gross decides here, so rows with the same gross but different net or
                // tax compare as equal.
                return pA.GrossAmount - pB.GrossAmount;
            }
            //
            return 0.0M;
        }
        /// <summary>
        /// Sums up the tax-amounts of all given <see cref="TaxRow"/>s in the specified List.
        /// </summary>
        /// <param name="pReceiptTaxes">the list</param>
        /// <returns>the sum over taxAmount</returns>
        public static decimal SumupTaxAmounts(List<TaxRow> pReceiptTaxes)
        {
            decimal ret = 0;
            //
            if (pReceiptTaxes != null)
            {
                foreach (var receiptTax in pReceiptTaxes)
                {
                    if(receiptTax != null)
                    {
                        ret += receiptTax.TaxAmount;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Sums up the gross-amounts of all given <see cref="TaxRow"/>s in the specified List.
        /// </summary>
        /// <param name="pReceiptTaxes">the list</param>
        /// <returns>the sum over grossAmount</returns>
        public static decimal SumUpGrossAmounts(List<TaxRow> pReceiptTaxes)
        {
            decimal ret = 0;
            //
            if (pReceiptTaxes != null)
            {
                foreach (var receiptTax in pReceiptTaxes)
                {
                    if (receiptTax != null)
                    {
                        ret += receiptTax.GrossAmount;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Calculates the tax-rate and creates a <seealso cref="TaxRow"/>
        /// </summary>
        /// <param name="pGrossAmount">the given gross amount</param>
        /// <param name="pNetAmount">the given net amount</param>
        /// <param name="pTaxAmount">if the tax-amount is known, the tax-rate can be calculated.</param>
        /// <param name="pRate">the tax-rate</param>
        /// <param name="pDate">the point in time for the TaxRow</param>
        /// <param name="pDataOrigin">the dataOrigin of the TaxRow</param>
        /// <param name="pClerk">the responsible clerk of the TaxRow</param>
        /// <returns></returns>
        public static TaxRow CalculateTaxrate(decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount, decimal pRate, DateTime pDate, string pDataOrigin, Clerk pClerk)
        {
            //
            // create the return aggregation with the given data
            TaxRow ret = new TaxRow(pDate, pDataOrigin, pClerk)
            {
                NetAmount = pNetAmount,
                GrossAmount = pGrossAmount,
                Rate = pRate
            };
            decimal factor = GetFactorFromTaxRate(ret.Rate);

            // if the rate is positive (e. g. not 0%)
            if (pRate != 0.0M)
            {
                //
                // calculate the other values.
                if (ret.GrossAmount != 0.0M)
                {
                    // The gross amount wins over the net amount: when both are non-zero, the net
                    // is recomputed from the gross and the given net is overwritten. Example: rate
                    // 19, gross 119.00 gives factor 1.19, net 100.00 and tax 19.00.
                    ret.NetAmount = Math.Round(ret.GrossAmount / factor, 2);
                }
                else if (ret.NetAmount != 0.0M)
                {
                    ret.GrossAmount = Math.Round(ret.NetAmount * factor, 2);
                }
                //
                //
                ret.TaxAmount = ret.GrossAmount - ret.NetAmount;
            }
            return ret;
        }
        /// <summary>
        /// Does an ordinary tax-validation against incoming values.
        /// </summary>
        /// <param name="pGrossAmount"></param>
        /// <param name="pNetAmount"></param>
        /// <param name="pTaxAmount"></param>
        /// <param name="pRate"></param>
        /// <returns></returns>
        public static bool DoTaxValidation(decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount, decimal pRate)
        {
            // At a 0% rate, the gross and net must be equal and the tax must be exactly zero.
            if(pRate == 0.0M)
            {
                return (pGrossAmount == pNetAmount) && (pTaxAmount == 0.0M);
            }
            //
            decimal factor = GetFactorFromTaxRate(pRate);
            if (pGrossAmount != 0.0M)
            {
                // The recomputed net is rounded to 2 decimals, while the tax is left as the
                // unrounded difference from the given gross. The given values must match to the
                // cent. Example: rate 7, gross 10.00 gives 10 / 1.07 = 9.3457..., so the net is
                // 9.35 and the tax 0.65.
                decimal currentNetAmount = Math.Round(pGrossAmount / factor, 2);
                decimal currentTaxAmount = pGrossAmount - currentNetAmount;
                return (pNetAmount == currentNetAmount) && (pTaxAmount == currentTaxAmount);
            }
            else if (pNetAmount != 0.0M)
            {
                // This branch is used only when the gross is zero. The gross is rebuilt from the
                // net and rounded to 2 decimals.
                decimal currentGrossAmount = Math.Round(pNetAmount * factor, 2);
                decimal currentTaxAmount = currentGrossAmount - pNetAmount;
                return (pGrossAmount == currentGrossAmount) && (pTaxAmount == currentTaxAmount);
            }
            else
            {
                // With both amounts zero at a non-zero rate, only a zero tax amount passes.
                return pTaxAmount == 0.0M;
            }
        }
        /// <summary>
        /// Calculates the factor on a 100% base
        /// <example>
        /// Tax0  =  X * this => 
        /// <code>
        ///     public static void m(){
        ///         // X = 100
        ///         Decimal X = 100;
        ///         //
        ///         // symbolizes Tax0 = 0.0% + 1
        ///         Decimal TaxX = X + 0.0M;
        ///         //
        ///         // getFactor = TaxX
        ///         Decimal getFactor = GetFactorFromTaxRate(0);
        ///         //
        ///         // Tax0 = X * TaxX
        ///         Decimal erg = X * TaxX; // = 100
        ///     }
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="pRate">the tax-rate</param>
        /// <returns>the factor specified in the summary</returns>
        private static decimal GetFactorFromTaxRate(decimal pRate)
        {
            // The rate is a percentage, so 19 becomes a factor of 1.19 and 0 becomes 1.0.
            return (pRate / 100.0M) + 1.0M;
        }
        /// <summary>
        /// Method iterates through a given collection of <see cref="TaxRow"/>-Rows and tries to find the matching tax-rate.
        /// </summary>
        /// <param name="pRows">the rows to be examined.</param>
        /// <param name="pRate">the rate to be found</param>
        /// <returns>the row if it has been found, otherwise null</returns>
        public static TaxRow GetTaxRowByRate(List<TaxRow> pRows, decimal pRate)
        {
            if (pRows == null)
                throw new ArgumentNullException();
            //
            // use iterative for-loop because we have to compare decimals
            foreach (var row in pRows)
            {
                // Rates are matched by exact decimal equality, so 19 and 19.0 match, but 19.00001
                // does not. A null entry in the list throws.
                if(row.Rate == pRate)
                {
                    return row;
                }
            }
            return null;
        }
        /// <summary>
        /// Gets the total turnover (reference: TotalTurnover) by very simple <see cref="PositionRow"/>s. This means,
        /// a Simple_Position-ListRow.
        /// </summary>
        /// <param name="pRows">the rows to examine</param>
        /// <returns>the total turnover-zum</returns>
        public static decimal GetTotalTurnoverByPositions(List<PositionRow> pRows)
        {
            decimal ret = new decimal();
            if(pRows != null)
            {
                foreach (var row in pRows)
                {
                    if(row != null)
                    {
                        ret += row.Value;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Gets the turnover per taxrate by position-rows.
        /// </summary>
        /// <param name="pPositions"></param>
        /// <returns></returns>
        public static Dictionary<decimal, decimal> GetTurnoverPerTaxrateByPositions(List<PositionRow> pPositions)
        {
            Dictionary<decimal, decimal> ret = new Dictionary<decimal, decimal>();
            if (pPositions != null)
            {
                foreach (var position in pPositions)
                {
                    if (position != null)
                    {
                        decimal rate = 0.0M;
                        //
                        // tax may not be set if there is no tax on the position.
                        if (position.TaxRow != null)
                        {
                            // Positions without a TaxRow are booked under rate 0.
                            rate = position.TaxRow.Rate;
                        }
                        //
                        // add or set new
                        AddToTurnoverByTaxrate(ret, position.Value, rate);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Adds a specified value to a dictionary. There must be a given rate for that.
        /// </summary>
        /// <param name="pTurnoverByTaxrate">the dictionary to be extended.</param>
        /// <param name="pValueToAdd">the value to be added</param>
        /// <param name="pRateToAdd">the tax-rate</param>
        private static void AddToTurnoverByTaxrate(IDictionary<decimal, decimal> pTurnoverByTaxrate, decimal pValueToAdd, decimal pRateToAdd)
        {
            if (pTurnoverByTaxrate == null)
            {
                pTurnoverByTaxrate = new Dictionary<decimal, decimal>();
            }
            //
            if (pTurnoverByTaxrate.ContainsKey(pRateToAdd))
            {
                pTurnoverByTaxrate[pRateToAdd] += pValueToAdd;
            }
            else
            {
                pTurnoverByTaxrate.Add(pRateToAdd, pValueToAdd);
            }
        }
        /// <summary>
        /// Gets the total turnover by taxes that are aggregated per rate.
        /// </summary>
        /// <param name="pRates">th rates</param>
        /// <returns>the sum over all rates</returns>
        public static decimal GetTotalTurnoverByTaxesByRates(Dictionary<decimal, decimal> pRates)
        {
            decimal ret = new decimal();
            if(pRates != null)
            {
                foreach (var rate in pRates)
                {
                    ret += rate.Value;
                }
            }
            return ret;
        }
        /// <summary>
        /// Gets the total tax-amount by a aggregated collection of taxes. The value of the rate is taken as
        /// the base for the 100%.
        /// </summary>
        /// <param name="pRates">the rates</param>
        /// <returns>the sum of all rates</returns>
        public static decimal GetTotalTaxAmountByTaxesPerRate(Dictionary<decimal, decimal> pRates)
        {
            decimal ret = new decimal();
            if(pRates != null)
            {
                foreach (var rate in pRates)
                {
                    decimal key = rate.Key;
                    decimal value = rate.Value;
                    //
                    // get x% value of key
                    decimal netAmount = value / ((key / 100.0M) + 1.0M);
                    //
                    // get real tax-amount
                    decimal taxAmount = (value - netAmount);
                    //
                    // sum up
                    ret += taxAmount;
                }
            }
            return ret;
        }
        /// <summary>
        /// Calculates a bunch of tax-rows.
        /// </summary>
        /// <param name="pRows">the rows.</param>
        public static void CalculateTaxrates(List<TaxRow> pRows)
        {
            if (pRows != null)
            {
                foreach (var taxRow in pRows)
                {
                    CalculateTaxrate(taxRow);
                }
            }
        }
        /// <summary>
        /// Calculates the given taxrate. The calculation depends on which and how many values could be calculated. I. e. if 
        /// the taxAmount is specified, that value and the rate can be used for. Otherwise the rate has to be specified and one
        /// of the two amoutnts have to be valid (gross or net).
        /// </summary>
        /// <param name="pRow">the taxrate to be calculated.</param>
        // ReSharper disable once CodeAnnotationAttributeFixer
        public static void CalculateTaxrate(TaxRow pRow)
        {
            if (pRow == null)
            {
                return;
            }
            //
            // calculate
            TaxRow row = CalculateTaxrate(pRow.GrossAmount, pRow.NetAmount, pRow.TaxAmount, pRow.Rate, pRow.DateTime, pRow.DataOrigin, pRow.Clerk);
            //
            // unable to calculate
            if (row == null)
            {
                return;
            }
            //
            // if everything is ok, set the values
            pRow.GrossAmount = row.GrossAmount;
            pRow.NetAmount = row.NetAmount;
            pRow.TaxAmount = row.TaxAmount;
        }
        /// <summary>
        /// Returns a <value>true</value> if the specified <paramref name="pReceiptType"/> is turnoverrelevant, otherwise false.
        /// </summary>
        /// <param name="pReceiptType">the receipt-type</param>
        /// <returns><value>true</value> if the specified <paramref name="pReceiptType"/> is turnoverrelevant, otherwise false.</returns>
        public static bool IsTaxableReceiptByReceiptType(ReceiptType pReceiptType)
        {
            switch (pReceiptType)
            {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.SalesClear:
                    return true;
                case ReceiptType.PartialReceipt:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Gets all <see cref="TaxRow"/>s from a given list of <see cref="PositionRow"/>s
        /// </summary>
        /// <param name="pPositions">the positions to get the tax-rows from.</param>
        /// <returns>a list of tax-rows that are relevant for the given positions</returns>
        public static List<TaxRow> GetAllTaxRowsFromPositions(List<PositionRow> pPositions)
        {
            List<TaxRow> ret = new List<TaxRow>();
            if(pPositions != null)
            {
                foreach (var position in pPositions)
                {
                    if(position != null)
                    {
                        // Positions without a TaxRow add a null entry, so the list keeps one entry
                        // per non-null position.
                        ret.Add(position.TaxRow);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// <seealso cref="GetAllTaxRowsFromPositions"/> and then already aggregate the rows to one.
        /// </summary>
        /// <param name="pPositions"></param>
        /// <returns></returns>
        public static TaxRowList GetAllTaxRowsFromPositions_Aggregated(List<PositionRow> pPositions)
        {
            List<TaxRow> positions = GetAllTaxRowsFromPositions(pPositions);
            //
            TaxRowList ret = new TaxRowList();
            if (positions == null)
            {
                return ret;
            }
            //
            foreach (var row in positions)
            {
                // Rows are merged by TaxRowList, and null tax rows from positions without tax are
                // passed along to it as well.
                ret.AggregateToExistingOrAdd(row);
            }

            return ret;
        }
        /// <summary>
        /// Determines wether all Dataorigin-columns are specified or not.
        /// </summary>
        /// <param name="pModel">the model to read all entries from.</param>
        /// <returns></returns>
        public static bool AllDataOriginSet(EVVAVEXDataModel pModel)
        {
            // A null model is reported as "all set".
            if (pModel == null)
                return true;
            //
            List<AMDIdeaBaseRow> allRows = pModel.GetAllRows();
            if (allRows != null)
            {
                foreach (var element in allRows)
                {
                    if(element != null)
                    {
                        // An empty string counts as unset in the same way as null, and the first
                        // such row ends the check with false.
                        if (string.IsNullOrEmpty(element.DataOrigin))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Determines wheter a given <paramref name="pType"/> is explicitly a cash-payment in the meaning of the IDEA-Standard.
        /// </summary>
        /// <param name="pType">the cashFlowType, i. e. the type of the payment.</param>
        /// <returns><value>true</value> if the given <paramref name="pType"/> is a cashpayment, otherwise <value>false</value></returns>
        public static bool IsCashPayment(CashFlowType pType)
        {
            switch (pType)
            {
                case CashFlowType.Cash:
                    return true;
                case CashFlowType.ElectronicCash:
                    return false;
                case CashFlowType.Credit:
                    return false;
                case CashFlowType.Unknown:
                    return false;
                case CashFlowType.Check:
                    return false;
                case CashFlowType.ForeignCurrency:
                    // ForeignCurrency counts as a cash payment, while ElectronicCash, Check and
                    // Credit do not.
                    return true;
                case CashFlowType.Other:
                    return false;
                default:
                    // Values outside the listed enum members throw instead of defaulting to false.
                    throw new ArgumentOutOfRangeException(nameof(pType), pType, null);
            }
        }
        /// <summary>
        /// Determines weather a receipt is a table or not. I. e if a tableNumber has been given
        /// or the receiptType is a Tablebalance-Query.
        /// </summary>
        /// <param name="pRow">the receiptRow</param>
        /// <returns><value>true</value> if the passed <paramref name="pRow"/> is a table receipt</returns>
        public static bool IsTableReceipt(ReceiptRow pRow)
        {
            if (pRow == null)
            {
                return false;
            }
            // A non-zero TableNumber is enough on its own, whatever the receipt type.
            return (pRow.ReceiptType == ReceiptType.TableBalanceQuery) || pRow.TableNumber != 0;
        }
        /// <summary>
        /// Determines whether a receipt must be fully payed by its type or not.
        /// </summary>
        /// <param name="pRegistrationReceipt">the receipt.</param>
        /// <returns><value>true</value> if this receipt has to be payed in full or <value>false</value> otherwise.</returns>
        public static bool ReceiptMustbeFullyPayed(ReceiptRow pRegistrationReceipt)
        {
            if(pRegistrationReceipt == null)
                return false;
            //
            // only in the case that one of the types below, the payments must be full!
            switch (pRegistrationReceipt.ReceiptType)
            {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.VoidReceipt:
                    return true;
                case ReceiptType.SalesClear:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Determines if a cashflow-entry has to be made for the given receipt.
        /// </summary>
        /// <param name="pRegistrationReceipt">the receipt</param>
        /// <returns><value>true</value> if the receipt has to have an cashflow-entry</returns>
        public static bool ReceiptMustHaveCashflowEntry(ReceiptRow pRegistrationReceipt)
        {
            if(pRegistrationReceipt == null)
            {
                return false;
            }
            switch (pRegistrationReceipt.ReceiptType)
            {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.DirectDrawerAccess:
                    return false;
                case ReceiptType.VoidReceipt:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Determines weather the specified PositionRow is taxable or not.
        /// </summary>
        /// <param name="pPositionRow">the position row.</param>
        /// <returns><value>true</value> if the given position is turnoverRelevant.</returns>
        public static bool PositionRowIsTaxable(PositionRow pPositionRow)
        {
            if (pPositionRow == null)
            {
                return false;
            }
            //
            return !pPositionRow.IsCanceled 
                && !pPositionRow.IsOffert 
                && !pPositionRow.IsSalesNeutral 
                && !(pPositionRow.PositionType == Tables.Position.PositionType.Tip);
        }
        /// <summary>
        /// Converts the given receiptType to a string.
        /// </summary>
        /// <param name="pReceiptType">the receiptType to be converted.</param>
        /// <returns>the description of the receipt</returns>
        public static string ReceiptTypeToTypeDescription(ReceiptType pReceiptType)
        {
            switch (pReceiptType)
            {
                case ReceiptType.Invoice:
                    return "standard-invoice";
                case ReceiptType.TableBalanceQuery:
                    return "a table has been balanced, without payment";
                case ReceiptType.TableBalanceChanged:
                    return "a balance of a table has been changed";
                case ReceiptType.AnyReport:
                    return "any kind of report has been done. Details can be found in the report-table";
                case ReceiptType.VoidReceipt:
                    return "a receipt in void mode has been made";
                case ReceiptType.Unknown:
                    return "the type of the receipt could not be determined";
                case ReceiptType.DirectDrawerAccess:
                    return "The drawer of the cashregister was accessed directly, without any other transaction as reason";
                case ReceiptType.Service:
                    return "A Receipt that has been produced in Service-Mode. This can be e. g. base-system-programming of the register.";
                case ReceiptType.SalesClear:
                    return "A Sales-Clear was made";
                case ReceiptType.ClerkChange:
                    return "A clerk-change has been made";
                case ReceiptType.Programming:
                    return "the cashregister was programmed directly";
                case ReceiptType.FinancialZ1:
                    return "A Financial Z1-Report was done. ";
                case ReceiptType.WasteReceipt:
                    return "Contains positions that has be declared as waste. This receipt is not taxable and does not contain any payment.";
                case ReceiptType.PartialReceipt:
                    return "This receipt is a part of a total-receipt. positions, taxes and payment can be seperated. in an aggregated view, this should look like a normal receipt";
                case ReceiptType.TableSplit:
                    return "Some or all positions of one table was transfered to another table";
                case ReceiptType.ProformaInvoice:
                    return "Information-Invoice for the clerk or customer.";
                default:
                    return "No description";
            }
        }
        /// <summary>
        /// Determines wether the given <paramref name="pReceiptRow"/> must have a positions or not. The criterion is whether it has
        /// taxable positions attached to it.
        /// </summary>
        /// <param name="pReceiptRow">the receipt-row.</param>
        /// <returns><value>true</value> if the specified receipt must have taxable positions.</returns>
        public static bool ReceiptMustHavePositions(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                return false;
            }
            // A copy never requires positions, even if it is an Invoice or a VoidReceipt.
            if (pReceiptRow.IsCopy)
            {
                return false;
            }
            //
            switch (pReceiptRow.ReceiptType)
            {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.VoidReceipt:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Determines if the given receiptRow is a closing financial report.
        /// </summary>
        /// <param name="pReceiptRow">the current receipt row from idea-standard. it also needs the report-table, because we need an identifier for the matching report.</param>
        /// <param name="pReportTable">the table with all reports to determine, if the given <paramref name="pReceiptRow"/> is a <code>closing Z1-Report</code></param>
        public static bool ReceiptRowIsClosingZ1FinancialReport(ReceiptRow pReceiptRow, ReportTable pReportTable)
        {
            if(pReceiptRow != null && pReceiptRow.ReceiptType == ReceiptType.FinancialZ1)
            {
                // A FinancialZ1 receipt only counts as closing when a report row links back to it.
                // If no report row links back, the result is false.
                ReportRow r = pReportTable.GetRowByForeignKey(pReceiptRow.PkID);
                if(r != null)
                {
                    return r.IsClosingReport;
                }
            }
            return false;
        }
    }
}
