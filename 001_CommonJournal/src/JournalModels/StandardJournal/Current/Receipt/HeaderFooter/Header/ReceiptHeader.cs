/*
 * Carries the header data of one receipt: start and end times, receipt, ECR and free numbers, a
 * free text, void, training and copy flags, the clerk and a list of notes. Notes is kept out of
 * XML serialization and built lazily, and AddNote forwards to that list. Equals treats two headers
 * as equal on end time and receipt number alone. ToString renders a dotted text block with
 * optional TRAINING and COPY lines.
 */
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header
{

    [System.Serializable]
    public class ReceiptHeader
    {
        /// <summary>
        /// Gives the copy its own Clerk instance built from the source's clerk, and leaves
        /// ClerkInfo null when the source has none.
        /// </summary>
        public ReceiptHeader(ReceiptHeader pHeader)
        {
            EndDateTime = pHeader.EndDateTime;
            StartDateTime = pHeader.StartDateTime;

            ECRNumber = pHeader.ECRNumber;
            FreeNumber = pHeader.FreeNumber;
            IsTrainingReceipt = pHeader.IsTrainingReceipt;
            IsCopy = pHeader.IsCopy;

            if (pHeader.ClerkInfo != null)
                ClerkInfo = new Clerk(pHeader.ClerkInfo);

            FreeNumber = pHeader.FreeNumber;
            FreeText = pHeader.FreeText;
        }

        public ReceiptHeader() { }

        public System.DateTime EndDateTime { get; set; }
        public System.DateTime StartDateTime { get; set; }
        public long ReceiptNumber { get; set; }
        public long ECRNumber { get; set; }
        public long FreeNumber { get; set; }
        public string FreeText { get; set; }
        public bool VoidModeActive { get; set; }
        public bool IsTrainingReceipt { get; set; }
        public bool IsCopy { get; set; }
        public Clerk ClerkInfo { get; set; }

        /// <summary>
        /// The getter creates an empty list whenever the field is null, so reads never return null,
        /// even right after Notes is set to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public NoteList Notes
        {
            get { return mNotes ?? (mNotes = new NoteList()); }
            set { mNotes = value; }
        }

        private NoteList mNotes;

        /// <summary>
        /// pHeader must not be null; StartDateTime, the flags, the clerk and the other numbers do
        /// not affect the result.
        /// </summary>
        public bool Equals(ReceiptHeader pHeader)
        {

            if (pHeader.EndDateTime != EndDateTime)
                return false;
            if (pHeader.ReceiptNumber != ReceiptNumber)
                return false;

            return true;
        }

        public override string ToString()
        {
            string result = "........................................\r\n";
            result += "Receipt#" + ReceiptNumber + "    " + EndDateTime + "\r\n";
            result += "Clerk: " + ClerkInfo + "\r\n";

            if (IsTrainingReceipt)
                result += "         TRAINING           \r\n";

            if (IsCopy)
                result += "         COPY           \r\n";

            result += "........................................\r\n";
            return result;
        }

        public void AddNote(NoteSender pSender, string pMessage)
        {
            if (Notes == null)
                Notes = new NoteList();

            Notes.AddNote(pSender, pMessage);
        }
    }
}
