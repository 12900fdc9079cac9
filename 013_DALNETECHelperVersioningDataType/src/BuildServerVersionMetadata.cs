/*
 * Describes one build version (version number, dates, stadium, releases and notes) and stores it
 * as VersionMD.xml in the build's root directory. The FileInfo constructor and LoadFromMetadata
 * read that file through a shared, lazily created XML serializer and copy the result into the
 * current instance with SetValues. SaveMetadata writes the instance back. GetMetadataFile builds
 * its path from RootPath, so RootPath must be set before the parameterless save or load overloads
 * are called.
 */
using DALNETEC_Helper_Versioning.DataTypes.SoftwareRelease;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class BuildServerVersionMetadata
    {
        private const string STANDARD_METADATA_NAME = "VersionMD.xml";
        /// <summary>
        /// Shared by all instances and created on first use through Serializer.
        /// </summary>
        private static GenericSerializer<BuildServerVersionMetadata> mSERIALIZER;
        private static GenericSerializer<BuildServerVersionMetadata> Serializer
        {
            get
            {
                return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<BuildServerVersionMetadata>());
            }
        }

        public string ApplicationName { get; set; }
        public List<Release> Releases { get; set; }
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
        /// XmlSerializer uses this public parameterless constructor to create instances while
        /// reading.
        /// </summary>
        public BuildServerVersionMetadata()
        {

        }

        /// <summary>
        /// The file's own name is ignored and only its directory becomes RootPath. SetValues then
        /// replaces RootPath with the value stored in the file, so RootPath stays the directory
        /// only when loading yields null.
        /// </summary>
        public BuildServerVersionMetadata(FileInfo pRootPath)
        {
            if (pRootPath == null)
                return;

            RootPath = pRootPath.DirectoryName;
            LoadFromMetadata();
        }

        public BuildServerVersionMetadata(BuildServerVersionMetadata pOther)
        {
            SetValues(pOther);
        }

        public FileInfo GetMetadataFile()
        {
            // Joins with a backslash, e.g. RootPath D:\out\v1 gives D:\out\v1\VersionMD.xml, and a
            // null RootPath gives \VersionMD.xml.
            return new FileInfo(RootPath + "\\" + STANDARD_METADATA_NAME);
        }

        public void SaveMetadata()
        {
            Serializer.Serialize(GetMetadataFile(), this);
        }

        public FileInfo SaveMetadata(FileInfo pTargetFile)
        {
            // Returns the same FileInfo that was passed in; the target directory is created if
            // missing.
            return Serializer.Serialize(pTargetFile, this);
        }

        public void LoadFromMetadata()
        {
            // A missing or unreadable file yields null, which SetValues ignores, so the instance
            // keeps its current values.
            BuildServerVersionMetadata CMD = Serializer.Deserialize(GetMetadataFile());
            SetValues(CMD);
        }

        public void LoadFromMetadata(FileInfo pFile)
        {
            BuildServerVersionMetadata CMD = Serializer.Deserialize(pFile);
            SetValues(CMD);
        }

        /// <summary>
        /// Copies version, dates, RootPath, stadium, update type, application name, Releases,
        /// IsOnline, VersionIdentifier and ReleaseNotes; Source keeps its current value. A null
        /// model, e.g. from a failed load, changes nothing.
        /// </summary>
        private void SetValues(BuildServerVersionMetadata pModel)
        {
            if (pModel == null)
                return;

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

        public override string ToString()
        {
            string Ret = "";
            Ret += "ID: " + VersionIdentifier;
            Ret += "\nV. " +  SoftwareVersionNumber;
            Ret += "\nReleasedate: " + CreationDate;
            Ret += "\nOnlinedate: " + OnlineDate;
            Ret += "\nRootPath: ";
            if (string.IsNullOrWhiteSpace(RootPath))
            {
                Ret += " None!";
            }
            else
            {
                Ret += RootPath;
            }
            Ret += "\nReleases: ";
            if (Releases != null)
            {
                foreach (Release release in Releases)
                {
                    // Each release adds its Name, or Unamed, with no separator, e.g. releases A
                    // and B give Releases: AB.
                    Ret += release;
                }
            }
            else
            {
                Ret += "None!";
            }

            return Ret;
        }
    }
}
