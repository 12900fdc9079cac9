using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General.OriginInfo;


namespace Common_Journal.JournalModels.General
{
    /// <summary>
    /// Information of where a data-information is from , what file, file section  and so on
    /// </summary>
    [Serializable]
    public class DataOriginInfo
    {


        /// <summary>
        /// the file the information is orginating from
        /// </summary>
        [XmlIgnore]
        public FileInfo OriginalFile { get; set; }


        /// <summary>
        /// The filename as a string
        /// </summary>
        public string OriginalFileAsString
        {
            // Gives only the file name without its directory, and an empty string when no file is
            // set.
            get
            {
                if (OriginalFile == null)
                {
                    return "";
                }
                return OriginalFile.Name;
            }
        }


        /// <summary>
        /// gets or sets the tableReference
        /// </summary>
        public TableOriginInfo TableReference { get; set; }


        /// <summary>
        /// gets or sets the byteRange
        /// </summary>
        public ByteRange ByteRange { get; set; }


        /// <summary>
        /// gets or sets the receiptreference
        /// </summary>
        public ReceiptReference ReceiptReference { get; set; }


        /// <summary>
        /// gets or sets the index reference
        /// </summary>
        public int IndexReference { get; set; }


        /// <summary>
        /// gets or sets the cashpointClosingReference
        /// </summary>
        public CashpointClosingReference CashpointClosingReference { get; set; }

        /// <summary>
        /// liefert die Werte der Instanz als String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Builds one line for each reference that is set; the cash closing reference comes
            // last and has no trailing newline.
            string lResult = "";

            if (OriginalFile!=null)
            {
                // The newline is followed by a space, so the next part is indented by one
                // character.
                lResult += "File: " + OriginalFile.Name + "\n ";
            }

            if (TableReference!=null)
            {
                lResult += TableReference + "\n";
            }
            if (ByteRange!=null)
            {
                lResult += ByteRange + "\n";
            }

            if (ReceiptReference!=null)
            {
                lResult += "Receipt: " + ReceiptReference + "\n";
            }

            // Index 0 is treated as "not set" and left out, so a real index of 0 never appears in
            // the text.
            if (IndexReference!=0)
            {
                lResult += "Index: " + IndexReference + "\n";
            }


            if (CashpointClosingReference!=null)
            {
                lResult += CashpointClosingReference.ToString();
            }

            return lResult;
        }


        /// <summary>
        /// Legt die Byte-Range Werte fest
        /// </summary>
        /// <param name="pStartByte">Der Startwert (wird in Bytes dargestellt)</param>
        /// <param name="pIndex">Der Endwert (wird in Bytes dargestellt)</param>
        public void SetByteRange(long pStartByte, long pIndex)
        {
            ByteRange = new ByteRange(pStartByte, pIndex);
        }
    }
}
