/*
 * Builds a grid of decimal values keyed by strings: the constructor makes one row per Y index and,
 * inside each row, a zero-valued cell per non-empty X index. Values are later summed into existing
 * cells through AddValue, which hands the work to ResultTableRowList.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class ResultTable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ResultTable(List<String> pXDimensionIndexes, List<String> pYDimensionIndexes)
        {
            // Rows is assigned first, so it is never null after construction, even when both index
            // lists are null; a null Y list leaves it empty.
            Rows = new ResultTableRowList();
            if (pYDimensionIndexes != null)
            {
                foreach (String yIndex in pYDimensionIndexes)
                {
                    ResultTableRow row = new ResultTableRow
                        {
                            Cells = new Dictionary<String, decimal>(),
                            Index = yIndex
                        };
                    if (pXDimensionIndexes != null)
                    {
                        foreach (String xIndex in pXDimensionIndexes)
                        {
                            // Null or empty X indexes get no cell, and a repeated X index makes
                            // Dictionary.Add throw ArgumentException.
                            if (!String.IsNullOrEmpty(xIndex))
                            {
                                row.Cells.Add(xIndex, 0);
                            }
                        }
                    }
                    Rows.Add(row);
                }
            }
        }

        public ResultTableRowList Rows
        {
            get;
            set;
        }

        public void AddValue(String pXIndex, String pYIndex, Decimal pValue)
        {
            Rows.AddValue(pXIndex, pYIndex, pValue);
        }
    }
}
