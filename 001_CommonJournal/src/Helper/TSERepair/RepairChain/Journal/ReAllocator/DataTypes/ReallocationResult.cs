using System.Collections.Generic;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes
{
    /// <summary>
    /// A receipt from the chunks lands in UniqeDataInChunks or DupesInChunks. ReAllocate then sorts
    /// the unique ones into Restored or DupesInJournal.
    /// </summary>
    public class ReallocationResult
    {
        public ReAllocationDataList UniqeDataInChunks { get; set; }
        public ReAllocationDataList DupesInChunks { get; set; }

        public List<string> CreatedFiles { get; set; }

        public ReAllocationDataList Restored { get; set; }
        public ReAllocationDataList DupesInJournal { get; set; }

        public override string ToString()
        {
            string rslt = "";
            rslt += "UniqueDataInChunks: " + UniqeDataInChunks?.ToString() + " \n";
            rslt += "DupeDataInChunks: " + DupesInChunks?.ToString() + "\n";
            rslt += "dupes in journal: " + DupesInJournal?.ToString() + " \n";
            if (CreatedFiles != null)
            {
                foreach (string createdFile in CreatedFiles)
                {
                    rslt += createdFile + "|";
                }
                rslt += "\n";
            }
            rslt += "restored: " + Restored?.ToString() + " \n";

            return rslt;
        }

        /// <summary>
        /// The first occurrence of an ID wins; every later one with the same ID goes to
        /// DupesInChunks, even if its bytes differ.
        /// </summary>
        public void Add(ReAllocationData pData)
        {
            if (Exists(pData))
            {
                if (DupesInChunks == null)
                {
                    DupesInChunks = new ReAllocationDataList();
                }
                DupesInChunks.Add(pData);
            }
            else
            {
                if (UniqeDataInChunks == null)
                {
                    UniqeDataInChunks = new ReAllocationDataList();
                }
                UniqeDataInChunks.Add(pData);
            }
        }


        /// <summary>
        /// A linear scan over the unique list, so adding n receipts costs O(n²). Only the ID is
        /// compared.
        /// </summary>
        private bool Exists(ReAllocationData pData)
        {
            if (pData == null)
            {
                return false;
            }
            if (UniqeDataInChunks != null)
            {
                foreach (ReAllocationData _data in UniqeDataInChunks)
                {
                    if (_data != null)
                    {
                        if (_data.ID == pData.ID)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
