/*
 * Describes one deliverable of a version (its name, executable, root folder and variant) and
 * stores it as ReleaseMD.xml in its root folder through a serializer shared by all Release
 * objects. A load reads a fresh instance and copies four fields into this one. Because the link to
 * the owning BuildServerVersionMetadata is never written to XML, that link survives a reload
 * unchanged.
 */
using System.IO;
using System.Xml.Serialization;

namespace Helper_Versioning.DataTypes.SoftwareRelease
{
    public class Release
    {
        #region PRIVATE VARIABLES
        protected const string StandardMetadataName = "ReleaseMD.xml";
        private static GenericSerializer<Release> mSERIALIZER;

        /// <summary>
        /// Derived classes can replace the shared serializer through the setter; the getter creates
        /// one on first use.
        /// </summary>
        protected static GenericSerializer<Release> Serializer
        {
            get { return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<Release>()); }
            set { mSERIALIZER = value; }
        }
        #endregion

        #region PUBLIC PROPERTIES

        public string Name { get; set; }

        public string ExecuteableFile { get; set; }

        public string ReleaseRootPath { get; set; }

        /// <summary>
        /// Left out of the XML, so a Release saved inside its owning metadata does not write that
        /// metadata again. After deserialization it stays null until code sets it.
        /// </summary>
        [XmlIgnore]
        public BuildServerVersionMetadata BelongsToVersion { get; set; }

        public ProductVariant ProductVariant { get; set; }

        #endregion

        #region CONSTRUCTORS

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

        #endregion

        #region METADATA

        public void SaveMetadata()
        {
            Serializer.Serialize(GetStandardMetadataFile(), this);
        }

        /// <summary>
        /// Copies Name, ExecuteableFile, ReleaseRootPath and ProductVariant. A
        /// null DTO, which is what a failed read returns, throws NullReferenceException.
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
            Release fromFile = Serializer.Deserialize(GetStandardMetadataFile());
            SetValues(fromFile);
        }

        public void LoadFromMetadata(FileInfo pMDFile)
        {
            Release dtoFromFile = Serializer.Deserialize(pMDFile);
            SetValues(dtoFromFile);
        }

        /// <summary>
        /// Joins ReleaseRootPath and ReleaseMD.xml with a backslash; a null root path gives
        /// \ReleaseMD.xml.
        /// </summary>
        public FileInfo GetStandardMetadataFile()
        {
            return new FileInfo(ReleaseRootPath + "\\" + StandardMetadataName);
        }

        #endregion

        public override string ToString()
        {
            string data = "";
            if(string.IsNullOrWhiteSpace(Name)) data += "Unamed";
            else data += Name;
            return data;
        }
    }
}
