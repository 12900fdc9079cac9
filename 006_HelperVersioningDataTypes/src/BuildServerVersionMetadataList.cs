/*
 * Filters and merges lists of build-server version metadata. Both filters return a new list that
 * holds the same metadata objects and leave this list unchanged. AddIfNotExist grows this list in
 * place and treats two entries as duplicates when their version numbers compare equal, whatever
 * their other fields hold.
 */
using System.Collections.Generic;
using Helper_Versioning.DataTypes.SoftwareRelease;

namespace Helper_Versioning.DataTypes
{
    public class BuildServerVersionMetadataList:List<BuildServerVersionMetadata>
    {
        /// <summary>
        /// An entry is kept if any of its releases has the given variant. The break adds it only
        /// once even when several releases match, and entries without a Releases list are skipped.
        /// </summary>
        public BuildServerVersionMetadataList GetVersionsByVariant(ProductVariant pVariant)
        {
            BuildServerVersionMetadataList buildServerVersionMetadataList = new BuildServerVersionMetadataList();
            foreach(BuildServerVersionMetadata buildServerVersionMetadata in this)
            {
                if(buildServerVersionMetadata.Releases != null)
                {
                    foreach(Release release in buildServerVersionMetadata.Releases)
                    {
                        if(release.ProductVariant == pVariant)
                        {
                            buildServerVersionMetadataList.Add(buildServerVersionMetadata);
                            break;
                        }
                    }
                }
            }
            return buildServerVersionMetadataList;
        }

        /// <summary>
        /// Treats the enum order Unknown, Alpha, Beta, Stable as a minimum: passing Beta returns
        /// Beta and Stable entries, and passing Unknown returns every entry.
        /// </summary>
        public BuildServerVersionMetadataList GetVersionsByReleaseStadium(ReleaseStadium pReleaseStadium)
        {
            BuildServerVersionMetadataList buildServerVersionMetadataList = new BuildServerVersionMetadataList();
            foreach(BuildServerVersionMetadata buildServerVersionMetadata in this)
            {
                if(buildServerVersionMetadata.ReleaseStadium >= pReleaseStadium)
                {
                    buildServerVersionMetadataList.Add(buildServerVersionMetadata);
                }
            }
            return buildServerVersionMetadataList;
        }

        /// <summary>
        /// Each candidate is checked against the list as it grows, so a duplicate inside pVersions
        /// is added only the first time it appears.
        /// </summary>
        public void AddIfNotExist(List<BuildServerVersionMetadata> pVersions)
        {
            if(pVersions == null)
            {
                return;
            }
            foreach(BuildServerVersionMetadata buildServerVersionMetadata in pVersions)
            {
                AddIfNotExist(buildServerVersionMetadata);
            }
        }

        /// <summary>
        /// Null candidates are ignored, and existing entries with a null version number never count
        /// as a match.
        /// </summary>
        private void AddIfNotExist(BuildServerVersionMetadata pVersion)
        {
            if(pVersion == null)
            {
                return;
            }
            foreach(BuildServerVersionMetadata buildServerVersionMetadata in this)
            {
                if(buildServerVersionMetadata.SoftwareVersionNumber != null &&
                   buildServerVersionMetadata.SoftwareVersionNumber.CompareTo(pVersion.SoftwareVersionNumber) == 0)
                {
                    return;
                }
            }
            Add(pVersion);
        }
    }
}
