using System.Collections.Generic;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes
{
    /// <summary>
    /// Holds one recovered fragment: its file, the register serial worked out for it, and its
    /// receipts grouped by header.
    /// </summary>
    public class ChunkFileContent
    {
        public ChunkFileContent(System.IO.FileInfo pFi)
        {
            ChunkFile = pFi;
        }

        public string SerialECR { get; set; }

        public System.IO.FileInfo ChunkFile { get; set; }


        public System.Collections.Generic.Dictionary<JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecord, JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecordList> FoundReceipts { get; set; }
    }
    /// <summary>
    /// A chunk counts as holding journal parts only when it has at least one grouped receipt.
    /// </summary>
    public class ChunkFiles : List<ChunkFileContent>
    {

        public bool AnyJournalPartsExists()
        {


            foreach (ChunkFileContent chunk in this)
            {
                if (chunk != null)
                {
                    if (chunk.FoundReceipts != null)
                    {
                        if (chunk.FoundReceipts.Count > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public override string ToString()
        {
            string rslt = "Chunks: " + this.Count.ToString() + "\n";
            int receiptCount = 0;
            int byteCount = 0;
            foreach (ChunkFileContent chunk in this)
            {
                if ((chunk != null) && (chunk.FoundReceipts != null))
                {
                    receiptCount += chunk.FoundReceipts.Count;
                    foreach (KeyValuePair<JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecord, JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecordList> pair in chunk.FoundReceipts)
                    {
                        JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecord obj = pair.Key;
                        JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecordList items = pair.Value;
                        // Assumes every key and dependent record has non-null PlainBytes. The byte
                        // total is an int, so it can overflow on very large inputs.
                        byteCount += obj.PlainBytes.Count;
                        if (items != null)
                        {
                            foreach (JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2BasedRecord item in items)
                            {
                                byteCount += item.PlainBytes.Count;
                            }
                        }
                    }
                }
            }
            rslt += "Total Receipts: " + receiptCount.ToString() + "\n";
            rslt += "Total bytes: " + byteCount.ToString() + "\n";
            return rslt;
        }
    }
}
