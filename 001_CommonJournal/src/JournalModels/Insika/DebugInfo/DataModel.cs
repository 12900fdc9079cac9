/*
 * Collects debug records of Insika exchanges. Each DebugInfoRow keeps the text of one exchange:
 * the request in its raw, plain and TLV forms, the responses, TimInfo, the certificate, the
 * receipt and any exception. DebugInfoRowList numbers rows as they are appended through its Add.
 * InsikaDebug exposes the list through Data as an AJournalDataModel registered as
 * FiscalDataModel.InsikaDebug, version 1.0.0.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.Insika.DebugInfo;



namespace Common_Journal.JournalModels.Insika.DebugInfo
{
    public class DataModel
    {
        /// <summary>
        /// DataModel does not create this list, so Rows stays null until it is assigned.
        /// </summary>
        public DebugInfoRowList Rows { get; set; }
    }

    public class DebugInfoRow
    {
        /// <summary>
        /// Overwritten by DebugInfoRowList.Add, so a value the caller sets before adding is lost.
        /// </summary>
        public long ID { get; set; }      
        public InsikaType InsikaType { get; set; }       
        public long SequenceID { get; set; }      
        public string Request { get; set; }      
        public string PlainResponse { get; set; }      
        public string TimInfo { get; set; }      
        public string PlainRequest { get; set; }      
        public string TLVResponse { get; set; }       
        public string TLVRequest { get; set; }       
        public string Certificate { get; set; }       
        public string Receipt { get; set; }       
        public string Exception { get; set; }       
    }

    public class DebugInfoRowList : List<DebugInfoRow>
    {
        /// <summary>
        /// Assigns Count + 1, so IDs run 1, 2, 3 while rows are only appended. Removing a row and
        /// then adding repeats an ID: remove one of three rows and the next one also gets 3. This
        /// method hides List.Add rather than overriding it, so calls through a
        /// List&lt;DebugInfoRow&gt; reference or AddRange skip the numbering.
        /// </summary>
        public void Add(DebugInfoRow pROw)
        {
            pROw.ID = this.Count + 1;
            base.Add(pROw);

        }
    }

    public class InsikaDebug : AJournalDataModel
    {
        //needed for serialization
        public InsikaDebug(Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer.RegisterInfo pInfo)
            : base(Common_Journal.General.Enumerals.FiscalDataModel.InsikaDebug, "1.0.0", null, null, null, null)
        { }

        /// <summary>
        /// Delegates to the other constructor with a null RegisterInfo, so both constructors end in
        /// the same base call.
        /// </summary>
        public InsikaDebug()
            : this(null)
        { }
        //groups
        public DataModel Data { get; set; }


        //needed for summary calculation to be executed on this model
        protected new long GetFileSize()
        {
            throw new NotImplementedException();
        }

        //needed to write this data model to disk
        public override List<System.IO.FileInfo> SerializeCSV(string pDir)
        {
            throw new NotImplementedException();
        }

        public new void DoPostProcessing()
        {
            throw new NotImplementedException();
        }

        //needed for summary
        public void SetMetadata()
        {
            throw new NotImplementedException();
        }

        //must not be implemented - can be ignored
        public override void SetFiles(List<FileInfo> pFiles, bool pFilterFiles = true)
        {
            throw new NotImplementedException();
        }

        //must not be implemented - can be ignored
        public override AJournalDataModel Upgrade()
        {
            throw new NotImplementedException();
        }
    }
}
