/*
 * List of table rows with lookup by a row's Index and in-place summing into cells that already
 * exist; it never creates rows or cells.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class ResultTableRowList : List<ResultTableRow>
    {
        public ResultTableRow GetRowByIndex(String pIndexX)
        {
            foreach (ResultTableRow resultTableRow in this)
            {
                // Linear scan that skips null rows and returns the first match, so when Index
                // values repeat, later rows are never found.
                if (resultTableRow != null && resultTableRow.Index == pIndexX)
                {
                    return resultTableRow;
                }
            }
            return null;
        }


        public void AddValue(String pXIndex, String pYIndex, Decimal pValue)
        {
            if (String.IsNullOrEmpty(pXIndex) || String.IsNullOrEmpty(pYIndex))
            {
                return;
            }

            ResultTableRow row = GetRowByIndex(pXIndex);
            // The value is dropped silently unless a row with Index equal to pXIndex exists and
            // already has a pYIndex cell; a cell holding 2 becomes 5 after adding 3.
            if (row != null && row.Cells != null && row.Cells.ContainsKey(pYIndex))
            {
                row.Cells[pYIndex] += pValue;
            }
        }
    }
}
