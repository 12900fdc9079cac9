/*
 * Holds the list of versions offered by an update server and saves or loads it as XML through a
 * serializer shared by all instances. A load replaces Versions with the list read from the file,
 * sharing that list instead of copying its items.
 */
using System.Collections.Generic;
using System.IO;

namespace Helper_Versioning.DataTypes
{
    public class UpdateServerVersionList
    {
        private static GenericSerializer<UpdateServerVersionList> mSERIALIZER;

        protected static GenericSerializer<UpdateServerVersionList> Serializer
        {
            get { return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<UpdateServerVersionList>()); }
            set { mSERIALIZER = value; }
        }

        public FileInfo SaveMetadata(string pDirectory, string pFileName)
        {
            // Joins folder and file name with a forward slash. The serializer creates the folder
            // if needed and overwrites the file.
            FileInfo metadataFile = new FileInfo(pDirectory + "/" + pFileName);
            Serializer.Serialize(metadataFile, this);
            return metadataFile;
        }

        private void SetValues(UpdateServerVersionList pList)
        {
            Versions = pList.Versions;
        }

        public List<SoftwareVersionNumber> Versions { get; set; }

        public void LoadFromMetadata(string pDir, string pFileName)
        {
            FileInfo fileInfoDir = new FileInfo(pDir + "/" + pFileName);
            UpdateServerVersionList fromFile = Serializer.Deserialize(fileInfoDir);
            // A missing or unreadable file makes Deserialize return null, and SetValues then
            // throws NullReferenceException.
            SetValues(fromFile);
        }

        public void LoadFromMetadata(FileInfo pMDFile)
        {
            UpdateServerVersionList dtoFromFile = Serializer.Deserialize(pMDFile);
            SetValues(dtoFromFile);
        }
    }
}
