/*
 * Records where a piece of journal data came from, such as the validation test that reported it,
 * the source file, the table, byte range, receipt, index and cashpoint-closing references, and
 * renders these as text.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General
{
    [Serializable]
    public class DataOriginInfo
    {
        private AValidationTest mSender;

        /// <summary>
        /// FileInfo is kept out of XML serialization, and OriginalFileAsString exposes only the
        /// file name without its directory.
        /// </summary>
        [XmlIgnore]
        public FileInfo OriginalFile { get; set; }

        public DataOriginInfo(AValidationTest pSender)
        {
            Sender = pSender;
        }

        public DataOriginInfo()
        {
        }

        public AValidationTest Sender
        {
            get { return mSender; }
            set { mSender = value; }
        }

        public string OriginalFileAsString
        {
            get
            {
                if (OriginalFile == null)
                {
                    return "";
                }
                return OriginalFile.Name;
            }
        }


        public TableOriginInfo TableReference { get; set; }

        public ByteRange ByteRange { get; set; }

        public ReceiptReference ReceiptReference { get; set; }

        public int IndexReference { get; set; }

        public CashpointClosingReference CashpointClosingReference { get; set; }

        /// <summary>
        /// Writes one line for each reference that is set, with the file line followed by "\n ". An
        /// IndexReference of 0 counts as not set and is left out, and the cashpoint-closing
        /// reference comes last with no trailing newline.
        /// </summary>
        public override string ToString()
        {
            String xResult = "";

            if (OriginalFile != null)
            {
                xResult += "File: " + OriginalFile.Name + "\n ";
            }
            

            if (TableReference != null)
            {
                xResult += TableReference + "\n";
            }
            if (ByteRange != null)
            {
                xResult += ByteRange + "\n";
            }
            if (ReceiptReference != null)
            {
                xResult += "Receipt: " + ReceiptReference + "\n";
            }
            if (IndexReference != 0)
            {
                xResult += "Index: " + IndexReference + "\n";
            }
            if (CashpointClosingReference != null)
            {
                xResult += CashpointClosingReference;
            }

            return xResult;
        }

        /// <summary>
        /// Replaces any byte range that was already set.
        /// </summary>
        public void SetByteRange(Int64 pStartByte, Int64 pIndex)
        {
            ByteRange = new ByteRange(pStartByte, pIndex);
        }

    }
}
