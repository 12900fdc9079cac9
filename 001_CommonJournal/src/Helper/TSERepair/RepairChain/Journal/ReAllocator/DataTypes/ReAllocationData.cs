using System;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.ReAllocator.DataTypes
{
    /// <summary>
    /// ID is fixed in the constructor from serial, date and receipt number, so a later change to
    /// those properties leaves the ID stale.
    /// </summary>
    public class ReAllocationData
    {
        public ReAllocationData(DateTime pDate, long pReceiptNumber, string pSerial, ByteList pContent, System.IO.FileInfo pFile)
        {
            DateTime = pDate;
            ReceiptNumber = pReceiptNumber;
            Serial = pSerial;
            Bytes = pContent;
            // Month and day are not zero-padded. Serial "A1" on 5 March 2021 with receipt 42 gives
            // "A1_2021-3-5_42".
            ID = pSerial + "_" + pDate.Year.ToString() + "-" + pDate.Month.ToString() + "-" + pDate.Day.ToString() + "_" + pReceiptNumber.ToString();
            Origin = pFile;
        }

        public System.IO.FileInfo Origin { get; set; }

        public string ID { get; set; }

        public DateTime DateTime { get; set; }

        public long ReceiptNumber { get; set; }

        public string Serial { get; set; }

        public ByteList Bytes { get; set; }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.ID))
            {
                // Origin must be set whenever ID is non-empty, and the constructor always fills
                // ID.
                return this.ID + " in " + Origin.Name;
            }
            return base.ToString();
        }
    }
}
