/*
 * Describes one located journal entry in an indexed file: its position, receipt and signature
 * counters, timestamp, transaction number, source file, and the TSE and register that produced it.
 * It also provides inclusive filter tests against date and counter ranges and a one-line text
 * form.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using System;
using System.IO;

namespace Common_Journal.JournalModels.General.Interpreter.FileIndex
{
    public class IndexEntry
    {
        public long Index { get; set; }
        public long ReceiptNumber { get; set; }
        public long SignatureCounter { get; set; }
        public DateTime Date { get; set; }
        public long TransactionID { get; set; }
        public FileInfo FileInfo { get; set; }
        public TSEInfo TSEInfo { get; set; }
        public RegisterInfo RegisterInfo { get; set; }

        public override string ToString()
        {
            // Builds a single line that leaves out the file name when FileInfo is null and leaves
            // the origin serial empty when TSEInfo is null, so a partly filled entry does not
            // throw here.
            string erg = "";
            if (FileInfo != null)
            {
                erg += FileInfo.Name;
            }

            erg += " at Index " + Index;
            erg += " date: " + Date;
            erg += " R#: " + ReceiptNumber;
            erg += " S#: " + SignatureCounter;
            erg += " T#: " + TransactionID;
            erg += " Origin: " + (TSEInfo != null ? TSEInfo.Serial : "");
            return erg;
        }

        /// <summary>
        /// The range is inclusive at both ends, so a Date equal to End still passes; a null filter
        /// means no match rather than match-all.
        /// </summary>
        public bool ContainsDateRange(TimeRange pParaDateFilter)
        {
            if (pParaDateFilter == null) return false;
            return (Date >= pParaDateFilter.Start) && (Date <= pParaDateFilter.End);
        }

        /// <summary>
        /// Files are compared by their full path strings, so the same file reached through a
        /// differently spelled path does not match. A null argument throws, while an entry without
        /// FileInfo simply returns false.
        /// </summary>
        public bool IsFromFile(FileInfo pFileInfo)
        {
            if (pFileInfo == null)
            {
                throw new ArgumentNullException();
            }
            if (FileInfo == null)
            {
                return false;
            }
            return FileInfo.FullName == pFileInfo.FullName;
        }

        /// <summary>
        /// Uses the same inclusive rule as the date test: for the range 10..20, both 10 and 20
        /// match and 21 does not. A null range never matches.
        /// </summary>
        public bool ContainsSignatureCounterRange(NumberRange pNumberRange)
        {
            if (pNumberRange == null) return false;
            long sigCounter = SignatureCounter;
            return (sigCounter >= pNumberRange.From) &&
                    (sigCounter <= pNumberRange.To);
        }
    }
}
