/*
 * List of data model metadata entries, searched linearly by FiscalDataModel name and optionally
 * narrowed to one SoftwareVersionNumber; each lookup returns the first match or null.
 */
using System;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.General.DataModel.Metadata
{
    public class JournalModelMetadataList : System.Collections.Generic.List<JournalDataModelMetadata>
    {
        public JournalDataModelMetadata GetByEnum(FiscalDataModel standardJournal)
        {
            foreach (JournalDataModelMetadata metadata in this)
            {
                if (metadata.Name == standardJournal)
                {
                    return metadata;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches only when both Name and Version agree, using Version.Equals with pVersion. The
        /// single-argument overload ignores version and returns whichever entry for that name comes
        /// first.
        /// </summary>
        public JournalDataModelMetadata GetByEnum(FiscalDataModel standardJournal, SoftwareVersionNumber pVersion)
        {
            foreach (JournalDataModelMetadata metadata in this)
            {
                if (metadata.Name == standardJournal && metadata.Version.Equals(pVersion))
                {
                    return metadata;
                }
            }
            return null;
        }
    }
}
