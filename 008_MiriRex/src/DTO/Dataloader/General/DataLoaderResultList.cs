/*
 * A mixed list of loader results that can pull out the cash register results, merge those that
 * share a serial, and put them back. MergeCashregisterResults runs extract, remove, merge and
 * append in that order, so other result kinds keep their order while the cash register results end
 * up at the end.
 */
using System.Collections.Generic;
using MiriRex.DTO.Dataloader.CashregisterData.Result;

namespace MiriRex.DTO.Dataloader.General
{
    public class DataLoaderResultList : List<ADataloaderResult>
    {
        /// <summary>
        /// A null source gives an empty list; entries are added in enumeration order.
        /// </summary>
        public DataLoaderResultList(IReadOnlyCollection<ADataloaderResult> pLoaderResults)
        {
            if (pLoaderResults != null)
            {
                foreach (var wResult in pLoaderResults)
                {
                    Add(wResult);
                }
            }
        }

        public DataLoaderResultList()
        {
        }

        public CashregisterDataResultList GetCashregisterLoaderResults()
        {
            var wList = new CashregisterDataResultList();
            foreach (var wLoaderResult in this)
            {
                // The type test keeps only cash register results and skips other result types.
                if (wLoaderResult is CashregisterDataloaderResult)
                {
                    wList.Add(wLoaderResult as CashregisterDataloaderResult);
                }
            }

            return wList;
        }

        /// <summary>
        /// Uses List.Remove, so only the first equal occurrence of each given result is removed.
        /// </summary>
        public void RemoveResults(CashregisterDataResultList pResults)
        {
            if (pResults != null)
            {
                foreach (var wResult in pResults)
                {
                    Remove(wResult);
                }
            }
        }

        public void MergeCashregisterResults()
        {
            var wCashregisterResults = GetCashregisterLoaderResults();
            // Removal must come before merging: the extracted list still holds the same object
            // references, while merged entries are new objects that would no longer match.
            RemoveResults(wCashregisterResults);
            wCashregisterResults.MergeSameSerials();
            AddRange(wCashregisterResults);
        }
    }
}
