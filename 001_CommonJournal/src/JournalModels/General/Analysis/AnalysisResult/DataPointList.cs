/*
 * Keeps an analysis series as a list of data points, each found by its ordinate with a linear
 * scan. Values are written through the ordinate, and the data point is created if the ordinate is
 * new. A whole list can be merged in by summing values that share ordinate and value ID.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class DataPointList<TA, TB> : List<DataPoint<TA, TB>>
    {
        public DataPointList(string pName)
        {
            Name = pName;
        }

        public DataPointList()
        {
        }

        public string Name { get; set; }

        /// <summary>
        ///     DataPoint has Variables given and Value is added or replaced
        /// </summary>
        /// <param name="pOrdinate"></param>
        /// <param name="pValueID"></param>
        /// <param name="pValue"></param>
        public void AddOrUpdateValue(TA pOrdinate, TB pValueID, decimal pValue)
        {
            // A missing ordinate appends a new point at the end, so points stay in the order of
            // their first write.
            var tContainingData = GetByOrdinate(pOrdinate);
            if (tContainingData == null)
            {
                tContainingData = new DataPoint<TA, TB>(pOrdinate);
                Add(tContainingData);
            }

            tContainingData.AddOrUpdateValue(pValueID, pValue);
        }

        public void AddOrAggregateByValueID(TA pOrdinate, TB pValueID, decimal pValue)
        {
            var tContainingData = GetByOrdinate(pOrdinate);
            if (tContainingData == null)
            {
                tContainingData = new DataPoint<TA, TB>(pOrdinate);
                Add(tContainingData);
            }

            tContainingData.AddOrAggregateValue(pValueID, pValue);
        }

        public List<TA> GetAllOrdinates()
        {
            var tResult = new List<TA>();
            // Ordinates come back in list order, with null entries skipped.
            foreach (var fData in this)
            {
                if (fData != null)
                {
                    tResult.Add(fData.Ordinate);
                }
            }

            return tResult;
        }

        /// <summary>
        ///     null if pOrdinate is not found
        /// </summary>
        public DataPoint<TA, TB> GetByOrdinate(TA pOrdinate)
        {
            // Returns the first match by Equals. Points with a null ordinate never match, so
            // writing with a null ordinate appends a new point on every call.
            foreach (var fData in this)
            {
                if (fData != null)
                {
                    if (fData.Ordinate != null)
                    {
                        if (fData.Ordinate.Equals(pOrdinate))
                        {
                            return fData;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Merges another list into this one by summing: if both hold ordinate X with value ID A, 5
        /// here and 3 there, A becomes 8, and unmatched ordinates and IDs are added as new entries.
        /// </summary>
        public void AddDataPoints(DataPointList<TA, TB> pDataPoints)
        {
            if (pDataPoints != null)
            {
                foreach (var fDataPoint in pDataPoints)
                {
                    var tOrdinate = fDataPoint.Ordinate;
                    foreach (var fDPKVP in fDataPoint.Values)
                    {
                        var tValueID = fDPKVP.Key;
                        var tValue = fDPKVP.Value;
                        AddOrAggregateByValueID(tOrdinate, tValueID, tValue);
                    }
                }
            }
        }
    }
}
