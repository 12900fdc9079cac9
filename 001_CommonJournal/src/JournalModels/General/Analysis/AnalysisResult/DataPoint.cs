/*
 * Holds one point of an analysis series: an ordinate and a map from value IDs to decimal values.
 * Values are written either by replacing or by summing, the dictionary being created on the first
 * write. They can be read back as string-keyed pairs sorted by key.
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Analysis.AnalysisResult
{
    public class DataPoint<TOrdinate, TValueID>
    {
        public DataPoint(TOrdinate pUniqueID)
        {
            Ordinate = pUniqueID;
        }

        public TOrdinate Ordinate { get; set; }

        /// <summary>
        ///     Mapping from
        ///     YID -> Value
        /// </summary>
        public Dictionary<TValueID, decimal> Values { get; set; }

        /// <summary>
        ///     Adds or updates a Value (the given Value overwrites what was before)
        /// </summary>
        public void AddOrUpdateValue(TValueID pYID, decimal pValue)
        {
            // A null key is rejected before the dictionary is created, so a failed call leaves
            // Values untouched.
            if (pYID == null)
            {
                throw new ArgumentNullException();
            }

            if (Values == null)
            {
                Values = new Dictionary<TValueID, decimal>();
            }

            if (!Values.ContainsKey(pYID))
            {
                Values.Add(pYID, pValue);
            }
            else
            {
                Values[pYID] = pValue;
            }
        }

        /// <summary>
        ///     Adds or aggregates a Value (the given Value is added)
        /// </summary>
        public void AddOrAggregateValue(TValueID pYID, decimal pValue)
        {
            if (pYID == null)
            {
                throw new ArgumentNullException();
            }

            if (Values == null)
            {
                Values = new Dictionary<TValueID, decimal>();
            }

            if (!Values.ContainsKey(pYID))
            {
                Values.Add(pYID, pValue);
            }
            else
            {
                // Repeated calls sum: adding 5 and then 3 under the same ID stores 8, where
                // AddOrUpdateValue would keep 3.
                Values[pYID] += pValue;
            }
        }

        /// <summary>
        ///     sorts the Values and returns the resulting Orderd-List
        /// </summary>
        public List<KeyValuePair<string, decimal>> ToListKeyValuePair()
        {
            // Keys become strings before sorting and are compared with string.CompareTo, a
            // culture-sensitive text comparison, so numeric IDs sort as text: 10 comes before 9. A
            // null Values gives an empty list.
            var tResult = new List<KeyValuePair<string, decimal>>();
            if (Values != null)
            {
                foreach (var fKVP in Values)
                {
                    if (fKVP.Key != null)
                    {
                        tResult.Add(new KeyValuePair<string, decimal>(fKVP.Key.ToString(), fKVP.Value));
                    }
                }
            }

            tResult.Sort((pX, pY) => pX.Key.CompareTo(pY.Key));
            return tResult;
        }

        private DateTime ParseStringToDateTime(string pToString)
        {
            int tY = 1, tM = 1, tD = 1;
            if (pToString.Length >= 4)
            {
                tY = int.Parse(pToString.Substring(0, 4));
            }

            if (pToString.Length >= 6)
            {
                tM = int.Parse(pToString.Substring(4, 2));
            }

            if (pToString.Length >= 8)
            {
                tD = int.Parse(pToString.Substring(6, 2));
            }

            return new DateTime(tY, tM, tD);
        }
    }
}
