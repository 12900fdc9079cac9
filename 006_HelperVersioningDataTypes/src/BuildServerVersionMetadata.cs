/*
 * Holds the metadata of one build-server version (number, dates, stadium, update type, releases
 * and notes) and stores it as XML through one GenericSerializer shared by all instances. Every
 * load reads a whole new instance from disk, and SetValues then copies most of its fields into
 * this one, so a load overwrites the current state rather than merging with it. Saving and loading
 * without an explicit file go through GetMetadataFile, which is built from RootPath, so RootPath
 * must be set first. The Releases list is written into the same XML, but each Release's
 * BelongsToVersion is left out and is not restored by a load.
 */
using System;
using System.IO;
using Helper_Versioning.DataTypes.SoftwareRelease;

namespace Helper_Versioning.DataTypes
{
    public class BuildServerVersionMetadata
    {
        /// <summary>
        /// GetMetadataFile places this name directly under RootPath.
        /// </summary>
        private const string STANDARD_METADATA_NAME = "VersionMD.xml";
        private static GenericSerializer<BuildServerVersionMetadata> mSERIALIZER;

        /// <summary>
        /// The serializer is created on first access and then reused by every instance, because the
        /// backing field is static.
        /// </summary>
        private static GenericSerializer<BuildServerVersionMetadata> Serializer
        {
            get
            {
                return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<BuildServerVersionMetadata>());
            }
        }

        public string ApplicationName { get; set; }

        public System.Collections.Generic.List<Release> Releases { get; set; }

        public SoftwareVersionNumber SoftwareVersionNumber { get; set; }

        public DateTime CreationDate { get; set; }

        public DateTime OnlineDate { get; set; }

        public bool IsOnline { get; set; }

        public string RootPath { get; set; }

        public string VersionIdentifier { get; set; }

        public ReleaseStadium ReleaseStadium { get; set; }

        public VersionSource Source { get; set; }

        public ReleaseNoteList ReleaseNotes { get; set; }

        public UpdateType UpdateType { get; set; }



        /// <summary>
        /// Leaves every property at its default; XmlSerializer needs a public parameterless
        /// constructor to create instances while reading.
        /// </summary>
        public BuildServerVersionMetadata()
        {
        }

        /// <summary>
        /// A null file leaves the instance empty. Otherwise RootPath is first set to the file's
        /// folder, and the load then replaces it with the RootPath stored in the file. If the read
        /// fails, the null result resets every copied field, RootPath included, to its default.
        /// </summary>
        public BuildServerVersionMetadata(FileInfo pRootPath)
        {
            if(pRootPath == null)
            {
                return;
            }
            RootPath = pRootPath.DirectoryName;
            LoadFromMetadata(pRootPath);
        }

        public BuildServerVersionMetadata(BuildServerVersionMetadata pOther)
        {
            SetValues(pOther);
        }

        /// <summary>
        /// Joins RootPath and the standard name with a backslash: RootPath builds\v1 gives
        /// builds\v1\VersionMD.xml, and a null RootPath gives \VersionMD.xml.
        /// </summary>
        public FileInfo GetMetadataFile()
        {
            FileInfo fileInfo = new FileInfo(RootPath + "\\" + STANDARD_METADATA_NAME);
            return fileInfo;
        }

        public void SaveMetadata()
        {
            Serializer.Serialize(GetMetadataFile(), this);
        }

        /// <summary>
        /// Returns the same FileInfo it was given, after the serializer has created any missing
        /// folder and written the file.
        /// </summary>
        public FileInfo SaveMetadata(FileInfo pTargetFile)
        {
            return Serializer.Serialize(pTargetFile, this);
        }

        /// <summary>
        /// Reads from GetMetadataFile, so RootPath must already point at the folder. A missing or
        /// unreadable file resets the fields as if a new instance were copied.
        /// </summary>
        public void LoadFromMetadata()
        {
            BuildServerVersionMetadata buildServerVersionMetadata = Serializer.Deserialize(GetMetadataFile());
            SetValues(buildServerVersionMetadata);
        }

        public void LoadFromMetadata(FileInfo pFile)
        {
            BuildServerVersionMetadata buildServerVersionMetadata = Serializer.Deserialize(pFile);
            SetValues(buildServerVersionMetadata);
        }

        /// <summary>
        /// Copies only the listed fields. Source keeps its current value. A null model resets the
        /// listed fields to the defaults of a new instance.
        /// </summary>
        private void SetValues(BuildServerVersionMetadata pModel)
        {
            if(pModel == null)
            {
                pModel = new BuildServerVersionMetadata();
            }
            SoftwareVersionNumber = pModel.SoftwareVersionNumber;
            CreationDate = pModel.CreationDate;
            OnlineDate = pModel.OnlineDate;
            RootPath = pModel.RootPath;
            ReleaseStadium = pModel.ReleaseStadium;
            UpdateType = pModel.UpdateType;
            ApplicationName = pModel.ApplicationName;
            Releases = pModel.Releases;
            IsOnline = pModel.IsOnline;
            VersionIdentifier = pModel.VersionIdentifier;
            ReleaseNotes = pModel.ReleaseNotes;
        }

        /// <summary>
        /// Releases are appended through Release.ToString with no separator, so two releases named
        /// A and B show as AB.
        /// </summary>
        public override string ToString()
        {
            string data = "";
            data += "ID: " + VersionIdentifier;
            data += "\nV. " + SoftwareVersionNumber;
            data += "\nReleasedate: " + CreationDate;
            data += "\nOnlinedate: " + OnlineDate;
            data += "\nRootPath: ";
            if(string.IsNullOrWhiteSpace(RootPath))
            {
                data += " None!";
            }
            else
            {
                data += RootPath;
            }
            data += "\nReleases: ";
            if(Releases != null)
            {
                foreach(Release release in Releases)
                {
                    data += release;
                }
            }
            else
            {
                data += "None!";
            }

            return data;
        }
    }
}
