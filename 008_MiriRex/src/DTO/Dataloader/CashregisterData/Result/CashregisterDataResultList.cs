/*
 * Collects cash register loader results and folds together the results that come from the same
 * device, matched by the producer's serial number. AddOrMergeIfExists is the core step: it looks
 * up a stored entry with the same serial and, if it finds one, swaps it for a new merged result.
 * That result takes the producer and access date of the newer input and the files of both.
 * MergeSameSerials rebuilds the whole list through that step. The list can also drop results
 * without a complete producer, and it can copy each result's files to a directory.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Helper.JournalLoader;
using MiriRex.DTO.Dataloader.CashregisterData.Result;

namespace MiriRex.DTO.Dataloader.CashregisterData.Result
{
    public class CashregisterDataResultList : List<CashregisterDataloaderResult>
    {
        /// <summary>
        /// Each result's text is followed by a "---" separator line; an empty list gives an empty
        /// string.
        /// </summary>
        public override string ToString()
        {
            string wString = "";
            foreach (var wResult in this)
            {
                wString += wResult + "\n---\n";
            }
            return wString;
        }

        /// <summary>
        /// Replays every entry into a fresh list through AddOrMergeIfExists, then refills this
        /// instance in place. Example: results for serials A, B, A become B followed by the merged
        /// A. An entry without a producer throws there, before Clear runs, so the list is left as
        /// it was.
        /// </summary>
        public void MergeSameSerials()
        {
            // Zero or one entry has nothing to merge, so the list is left as it is.
            if (Count < 2)
                return;

            var wRetList = new CashregisterDataResultList();

            foreach (var wResult in this)
            {
                wRetList.AddOrMergeIfExists(wResult);
            }

            Clear();
            AddRange(wRetList);
        }

        public bool ContainsCashregister(string pSerial)
        {
            var wResult = GetResultBySerial(pSerial);
            return wResult != null;
        }

        /// <summary>
        /// Linear search that returns the first entry whose producer serial equals pSerial; entries
        /// without a producer are skipped, and null means no match.
        /// </summary>
        public CashregisterDataloaderResult GetResultBySerial(string pSerial)
        {
            foreach (var wLoaderResult in this)
            {
                var wProducer = wLoaderResult.DataProducer;
                if (wProducer != null)
                {
                    if (wProducer.Serial == pSerial)
                        return wLoaderResult;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new result and leaves both inputs untouched. Producer and last access date come
        /// from the newer input; the managed and supported flags come from A, which
        /// AddOrMergeIfExists fills with the incoming result.
        /// </summary>
        private static CashregisterDataloaderResult Merge(CashregisterDataloaderResult pCashregisterA, CashregisterDataloaderResult pCashregisterB)
        {
            var wRetResult = new CashregisterDataloaderResult();

            var wNewer = GetNewerDataProducer(pCashregisterA, pCashregisterB);
            wRetResult.DataProducer = wNewer.DataProducer;
            wRetResult.DataAlreadyManaged = pCashregisterA.DataAlreadyManaged;
            wRetResult.DataSupported = pCashregisterA.DataSupported;
            wRetResult.LastAccessDate = wNewer.LastAccessDate;

            wRetResult.LoadedFiles = MergeFileLists(pCashregisterA, pCashregisterB);

            return wRetResult;
        }

        private static CashregisterDataloaderResult GetNewerDataProducer(CashregisterDataloaderResult pCashregisterA, CashregisterDataloaderResult pCashregisterB)
        {
            var wResultA = pCashregisterA.LastAccessDate;
            var wResultB = pCashregisterB.LastAccessDate;
            // On a tie A wins. Example: if B's LastAccessDate is later, B is returned; if the two
            // are equal or A's is later, A is returned.
            if (wResultB == wResultA)
                return pCashregisterA;
            if (wResultB > wResultA)
                return pCashregisterB;
            return pCashregisterA;
        }

        /// <summary>
        /// Appends A's files, then B's, into a new JournalFiles instance.
        /// </summary>
        private static JournalFiles MergeFileLists(CashregisterDataloaderResult pCashregisterA, CashregisterDataloaderResult pCashregisterB)
        {
            var wNewFileList = new JournalFiles();

            wNewFileList.AddRange(pCashregisterA.LoadedFiles);
            wNewFileList.AddRange(pCashregisterB.LoadedFiles);

            return wNewFileList;
        }

        /// <summary>
        /// The serial is the match key, so a null result or a result without a producer is rejected
        /// with ArgumentException.
        /// </summary>
        public void AddOrMergeIfExists(CashregisterDataloaderResult pResult)
        {
            if (pResult == null)
            {
                throw new ArgumentException();
            }

            if (pResult.DataProducer == null)
            {
                throw new ArgumentException();
            }
     
            var wSameResult = GetResultBySerial(pResult.DataProducer.Serial);
            if (wSameResult != null)
            {
                //serialnumber equal -> merge
                var wMergedResult = Merge(pResult, wSameResult);
                // The stored entry is removed and the merged one appended, so a merged device
                // moves to the end of the list.
                Remove(wSameResult);

                Add(wMergedResult);
            }
            else
            {
                //no same result -> simply add the result 
                Add(pResult);
            }
        }

        /// <summary>
        /// Results without a complete producer are skipped only when both flags are set; otherwise
        /// every result is copied, and CopyTo throws for a missing serial when pAddSerialToRoot is
        /// set and that result has files.
        /// </summary>
        public void CopyToDirectory(string pTargetDir, bool pAddSerialToRoot, bool pIgnoreUnknownSource = false)
        {
            foreach (var wResult in this)
            {
                if (pAddSerialToRoot & pIgnoreUnknownSource)
                {
                    if (wResult.DataProducer != null && wResult.DataProducer.IsComplete())
                    {
                        wResult.CopyTo(pTargetDir, pAddSerialToRoot);
                    }
                }
                else
                {
                    wResult.CopyTo(pTargetDir, pAddSerialToRoot);
                }
            }
        }

        /// <summary>
        /// Keeps only non-null results whose producer reports IsComplete, then rebuilds this
        /// instance in place.
        /// </summary>
        public void RemoveUnknownSource()
        {
            var wNewList = new List<CashregisterDataloaderResult>();
            foreach (var wResult in this)
            {
                if (wResult != null)
                {
                    if (wResult.DataProducer != null && wResult.DataProducer.IsComplete())
                    {
                        wNewList.Add(wResult);
                    }
                }
            }

            //Considering other instances using the List
            Clear();
            AddRange(wNewList);
        }
    }
}
