/*
 * Carries the header data of one receipt: timestamp, receipt and register numbers, free number and
 * text, clerk, mode flags and a lazily created note list. A header is built empty for
 * serialization or copied from another header. Headers compare on timestamp and receipt number
 * only and render as a dotted text banner. Notes are left out of XML serialization, and AddNote
 * writes through the Notes getter so callers never get a null list.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header
{
    [Serializable]
    public class ReceiptHeader
    {
        /// <summary>
        /// A null source leaves every property at its default. The copy takes DateTime, ECRNumber,
        /// FreeNumber, FreeText and the training and copy flags, and builds a new Clerk so the two
        /// headers never share a clerk object. ReceiptNumber, CashregisterSerial, VoidModeActive
        /// and Notes stay at their defaults.
        /// </summary>
        public ReceiptHeader(ReceiptHeader pHeader)
        {
            if (pHeader == null)
            {
                return;
            }

            DateTime = pHeader.DateTime;
            ECRNumber = pHeader.ECRNumber;
            FreeNumber = pHeader.FreeNumber;
            IsTrainingReceipt = pHeader.IsTrainingReceipt;
            IsCopy = pHeader.IsCopy;
            if (pHeader.ClerkInfo != null)
            {
                ClerkInfo = new Clerk(pHeader.ClerkInfo);
            }

            FreeNumber = pHeader.FreeNumber;
            FreeText = pHeader.FreeText;
        }

        public ReceiptHeader()
        {
        }

        public DateTime DateTime { get; set; }
        public long ReceiptNumber { get; set; }

        public long ECRNumber { get; set; }

        public long FreeNumber { get; set; }

        public string FreeText { get; set; }

        public string CashregisterSerial { get; set; }

        public Boolean VoidModeActive { get; set; } = false;

        public Boolean IsTrainingReceipt { get; set; } = false;

        public Boolean IsCopy { get; set; } = false;

        public Clerk ClerkInfo { get; set; }
        private NoteList mNotes;

        [XmlIgnore]
        public NoteList Notes
        {
            get
            {
                if (mNotes == null)
                {
                    mNotes = new NoteList();
                }

                return mNotes;
            }
            set { mNotes = value; }
        }

        /// <summary>
        /// Two headers are equal when DateTime and ReceiptNumber match; the clerk, flags and texts
        /// are ignored.
        /// </summary>
        public Boolean Equals(ReceiptHeader pHeader)
        {
            if (pHeader.DateTime != DateTime)
            {
                return false;
            }

            if (pHeader.ReceiptNumber != ReceiptNumber)
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            string result = "........................................\r\n";
            result += "Receipt#" + ReceiptNumber.ToString() + "    " + DateTime.ToString() + "\r\n";
            // A missing clerk yields null here, which concatenates as empty text and leaves a bare
            // "Clerk: " line.
            result += "Clerk: " + ClerkInfo?.ToString() + "\r\n";
            if (IsTrainingReceipt)
            {
                result += "         TRAINING           \r\n";
            }

            if (IsCopy)
            {
                result += "         COPY           \r\n";
            }

            result += "........................................\r\n";

            return result;
        }

        /// <summary>
        /// Adds a note to the header
        /// </summary>
        public void AddNote(NoteSender pSender, string pMessage)
        {
            if (Notes == null)
            {
                Notes = new NoteList();
            }

            // The Notes getter creates the list on first access, so the note always lands in a
            // list owned by this header.
            Notes.AddNote(pSender, pMessage);
        }
    }
}
