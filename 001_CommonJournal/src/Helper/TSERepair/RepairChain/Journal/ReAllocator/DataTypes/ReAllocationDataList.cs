using System.Collections.Generic;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes
{
    public class ReAllocationDataList : List<ReAllocationData>
    {
        /// <summary>
        /// Combines pipe-separated receipt IDs with the total payload size.
        /// </summary>
        public override string ToString()
        {
            return "Receipts: " + GetReceiptIDs() + "\n" +
                   "Bytes: " + GetTotalBytes().ToString() + "\n";
        }

        private long GetTotalBytes()
        {
            long rslt = 0;
            foreach (ReAllocationData data in this)
            {
                if (data != null)
                {
                    if (data.Bytes != null)
                    {
                        rslt += data.Bytes.Count;
                    }
                }
            }
            return rslt;
        }

        private string GetReceiptIDs()
        {
            string rslt = "";
            foreach (ReAllocationData data in this)
            {
                // Unlike GetTotalBytes, this does not skip null entries.
                rslt += data.ID + "|";
            }
            return rslt;
        }
    }
}
