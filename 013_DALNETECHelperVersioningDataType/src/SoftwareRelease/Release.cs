/*
 * One deliverable of a build version (name, executable, root path and product variant) that can be
 * saved to and loaded from ReleaseMD.xml in its ReleaseRootPath. Loading copies only the stored
 * fields into the current instance. The link to the owning metadata is never written, so loading
 * leaves it as it was.
 */
using System.IO;
using System.Xml.Serialization;

namespace DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease
{
    public class Release
    {
        private static GenericSerializer<Release> mSERIALIZER;
        protected const string StandardMetadataName = "ReleaseMD.xml";
        /// <summary>
        /// Shared, lazily created serializer; the protected setter replaces it for every Release at
        /// once.
        /// </summary>
        protected static GenericSerializer<Release> Serializer
        {
            get
            {
                return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<Release>());
            }
            set { mSERIALIZER = value; }
        }

        public string Name { get; set; }
        public string ExecuteableFile { get; set; }
        public string ReleaseRootPath { get; set; }
        /// <summary>
        /// Not written to XML, so releases read from a file, whether alone or inside a metadata
        /// file's Releases, come back with this property null.
        /// </summary>
        [XmlIgnore]
        public BuildServerVersionMetadata BelongsToVersion { get; set; }
        public ProductVariant ProductVariant { get; set; }

        public Release()
        {
            
        }

        public Release(BuildServerVersionMetadata pBelongsToVersion)
        {
            BelongsToVersion = pBelongsToVersion;
        }

        public Release(string pReleaseRootPath)
        {
            ReleaseRootPath = pReleaseRootPath;
        }

        public void SaveMetadata()
        {
            Serializer.Serialize(GetStandardMetadataFile(), this);
        }

        /// <summary>
        /// Throws NullReferenceException when the load failed and Deserialize returned null;
        /// ProductVariant is copied too.
        /// </summary>
        private void SetValues(Release pReleaseDTO)
        {
            Name = pReleaseDTO.Name;
            ExecuteableFile = pReleaseDTO.ExecuteableFile;
            ReleaseRootPath = pReleaseDTO.ReleaseRootPath;
            ProductVariant = pReleaseDTO.ProductVariant;
        }

        public void LoadFromMetadata()
        {
            var other = Serializer.Deserialize(GetStandardMetadataFile());
            SetValues(other);
        }

        public void LoadFromMetadata(FileInfo pMDFile)
        {
            var other = Serializer.Deserialize(pMDFile);
            SetValues(other);
        }

        public FileInfo GetStandardMetadataFile()
        {
            // Joins with a backslash, e.g. ReleaseRootPath D:\out\v1\std gives
            // D:\out\v1\std\ReleaseMD.xml.
            return new FileInfo(ReleaseRootPath + "\\" + StandardMetadataName);
        }

        public override string ToString()
        {
            string ret = "";
            if (string.IsNullOrWhiteSpace(Name))
            {
                ret += "Unamed";
            }
            else
            {
                ret += Name;
            }
            return ret;
        }
    }
}
