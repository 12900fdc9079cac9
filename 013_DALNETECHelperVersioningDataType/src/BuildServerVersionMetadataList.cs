/*
 * A list of build metadata entries with filters that return new lists and a merge that skips
 * versions already present. The filters never change the source list, and AddIfNotExist appends in
 * input order.
 */
using DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    using System.Collections.Generic;

    public class BuildServerVersionMetadataList : List<BuildServerVersionMetadata>
    {
        public BuildServerVersionMetadataList GetVersionsByVariant(ProductVariant pVariant)
        {
            BuildServerVersionMetadataList ret = new BuildServerVersionMetadataList();
            foreach (BuildServerVersionMetadata metadata in this)
            {
                if (metadata.Releases != null)
                {
                    foreach (var release in metadata.Releases)
                    {
                        // A build is added at most once, as soon as any of its releases has the
                        // variant; builds with null Releases never match.
                        if (release.ProductVariant == pVariant)
                        {
                            ret.Add(metadata);
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        public BuildServerVersionMetadataList GetVersionsByReleaseStadium(ReleaseStadium pReleaseStadium)
        {
            BuildServerVersionMetadataList ret = new BuildServerVersionMetadataList();
            foreach (BuildServerVersionMetadata metadata in this)
            {
                // Relies on the enum order Unknown, Alpha, Beta, Stable, so asking for Beta
                // returns Beta and Stable builds.
                if (metadata.ReleaseStadium >= pReleaseStadium)
                    ret.Add(metadata);
            }

            return ret;
        }

        public void AddIfNotExist(List<BuildServerVersionMetadata> pVersions)
        {
            if (pVersions != null)
            {
                foreach (BuildServerVersionMetadata buildServerVersionMetadata in pVersions)
                {
                    AddIfNotExist(buildServerVersionMetadata);
                }
            }
        }

        private void AddIfNotExist(BuildServerVersionMetadata pVersion)
        {
            if (pVersion == null)
                return;

            // Duplicates are judged by version number only, and an entry with a null version never
            // matches. A candidate with a null version throws ArgumentNullException from CompareTo
            // once any entry has a version. Repeats inside one input list are dropped too, because
            // the first copy has already been added.
            foreach (BuildServerVersionMetadata buildServerVersionMetadata in this)
            {
                if (buildServerVersionMetadata.SoftwareVersionNumber != null 
                    && buildServerVersionMetadata.SoftwareVersionNumber.CompareTo(pVersion.SoftwareVersionNumber) == 0)
                {
                    return;
                }
            }

            Add(pVersion);
        }
    }
}
