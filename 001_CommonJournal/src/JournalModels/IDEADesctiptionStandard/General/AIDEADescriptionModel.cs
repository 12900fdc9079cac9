/*
 * Abstract base for journal models described by an IDEA-style scheme. It holds a table list and
 * the scheme's metadata alongside what AJournalDataModel provides, and passes every constructor
 * argument straight to that base.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Analysis;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using Common_Journal.JournalModels.Metadata;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.General
{
    public abstract class AIDEADescriptionModel : AJournalDataModel
    {
        private AIDEADescriptionTableList mTables;
        private EVVAVEXMetadata mScheme_metadata;

        protected AIDEADescriptionModel(FiscalDataModel pModelName, string pSchemeVersion, RegisterInfo pRegisterInfo, AValidator pValidator, AJournalModelSearcher pSearcher, AJournalAnalyzer pAnalyzer) : base(pModelName, pSchemeVersion, pRegisterInfo, pValidator, pSearcher, pAnalyzer)
        {
        }


        /// <summary>
        /// Created on first read, so the getter never returns null. Assigning null makes the next
        /// read create a fresh, empty list.
        /// </summary>
        public AIDEADescriptionTableList Tables
        {
            get
            {
                if (mTables == null) {
                    mTables = new AIDEADescriptionTableList();
                }
                return mTables;
            }
            set { mTables = value; }
        }

        /// <summary>
        /// Created lazily in the same way as Tables: a new EVVAVEXMetadata appears on first read or
        /// after null was assigned.
        /// </summary>
        public EVVAVEXMetadata SchemeMetadata
        {
            get
            {
                if (mScheme_metadata == null) { mScheme_metadata =new EVVAVEXMetadata();}
                return mScheme_metadata;
            }
            set { mScheme_metadata = value; }
        }
    }
}
