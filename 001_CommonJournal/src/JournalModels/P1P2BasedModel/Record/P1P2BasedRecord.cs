/*
 * Base type for one parsed journal record, holding its classification, fields, source bytes,
 * origin and notes. Subclasses supply how the receipt number and date are read from the fields.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;

namespace Common_Journal.JournalModels.P1P2BasedModel.Record
{
    public abstract class P1P2BasedRecord
    {
        public long                RecordNumber   { get; set; }
        public RecordClassification   Classification { get; set; }
        public RecordContent          Content        { get; set; }
        public abstract long     GetReceiptNumber();
        public abstract DateTime GetDate();
        public DataOriginInfo         DataOrigin     { get; set; }
        public ByteList      PlainBytes     { get; set; }
        public NoteList      Notes          { get; set; }

        /// <summary>
        /// Classification and Notes start non-null, so the checks below and AddNote work on a fresh
        /// record. Content, DataOrigin and PlainBytes stay null until they are set.
        /// </summary>
        public P1P2BasedRecord()
        {
            Classification = new RecordClassification();
            Notes          = new NoteList();
        }

        public override string ToString()
        {
            var tNumberOfFields = (Content != null ? Content.Count : 0);
            return Classification + "\n Fields: " + tNumberOfFields;
        }

        public bool IsCheckSum()
        {
            return Classification != null && Classification.ContentType == P2ContentType.Checksum;
        }

        public bool IsHeader()
        {
            return Classification != null && Classification.ContentType == P2ContentType.Header;
        }

        /// <summary>
        /// True when there is no classification, or when the record type is not Initialization and
        /// the content type is not InitFileContent. A record matching either of those is excluded.
        /// </summary>
        public bool IsChecksumElement()
        {
            return (Classification == null || (Classification.RecordType != P1ContentType.Initialization && Classification.ContentType != P2ContentType.InitFileContent));
        }

        /// <summary>
        /// Recreates the note list if it was set to null.
        /// </summary>
        public void AddNote(NoteSender pSender, string pNote)
        {
            if (Notes == null)
            {
                Notes = new NoteList();
            }
            Notes.AddNote(pSender, pNote);
        }
    }
}
