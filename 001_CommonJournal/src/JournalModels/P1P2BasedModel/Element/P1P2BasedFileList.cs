/*
 * Keeps a list of journal file elements and finds them by the checksum stored in their metadata.
 * The existence check is a lookup that returns whether a match was found.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.JournalFilter.DateFilter;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.Version.ApplicationVersions.Listing;
using Common_Journal.JournalModels.General.Version.ApplicationVersions;

namespace Common_Journal.JournalModels.P1P2BasedModel.Element
{
    public class P1P2BasedFileList : List<P1P2BasedFile>
    {
        /// <summary>
        /// Returns the first element whose metadata checksum equals the argument, using ordinal
        /// string equality. Null entries, null metadata and null checksums are skipped, so a null
        /// argument never matches. Returns null when nothing matches.
        /// </summary>
        public P1P2BasedFile GetElementByChecksum(string pCheckSum)
        {
            foreach(P1P2BasedFile model in this)
            {
                if (model == null || model.ElementMetadata == null || model.ElementMetadata.CheckSum == null)
                {
                    continue;
                }

                if (model.ElementMetadata.CheckSum == pCheckSum)
                {
                    return model;
                }
            }
            return null;
        }

        public bool ElementByCheckSumExists(string pCheckSum)
        {
            return (this.GetElementByChecksum(pCheckSum) != null);
        }
    }
}
