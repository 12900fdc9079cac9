/*
 * Holds one row of an analysis table: Index names the row, and Cells maps column keys to decimal
 * values that ResultTableRowList.AddValue increments in place.
 */
using System.Collections.Generic;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class ResultTableRow
    {
        /// <summary>
        /// ResultTable creates this dictionary with one zero entry per non-empty X index.
        /// </summary>
        public Dictionary<string, decimal> Cells { get; set; }

        private KeyValuePair<string, decimal> mAsKeyValue;

        // ReSharper disable once InconsistentNaming
        public KeyValuePair<string, decimal> AsKeyValue
        {
            get
            {
                List<KeyValuePair<string, decimal>> buf = new List<KeyValuePair<string, decimal>>();
                
                foreach (var i in Cells)
                {
                   buf.Add(new KeyValuePair<string, decimal>(i.Key, i.Value));
                }

                return mAsKeyValue;
            }
        }

        public string Index { get; set; }
    }
}
