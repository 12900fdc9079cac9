/*
 * Holds the list of versions an update server offers and saves or loads it as XML through a shared
 * serializer. The string overloads join the directory and file name with a forward slash.
 */
using System.Collections.Generic;
using System.IO;

namespace DALNETEC_Helper_Versioning.DataTypes
{
    public class UpdateServerVersionList
    {
        private static GenericSerializer<UpdateServerVersionList> mSERIALIZER;
        protected static GenericSerializer<UpdateServerVersionList> Serializer
        {
            get
            {
                return mSERIALIZER ?? (mSERIALIZER = new GenericSerializer<UpdateServerVersionList>());
            }
            set { mSERIALIZER = value; }
        }

        public FileInfo SaveMetadata(string pDirectory, string pFileName)
        {
            // The directory is created if missing, and an existing file is overwritten.
            var ret = new FileInfo(pDirectory + "/" + pFileName);
            Serializer.Serialize(ret, this);

            return ret;
        }

        private void SetValues(UpdateServerVersionList pList)
        {
            // Loading replaces the whole Versions list with the one from the file.
            Versions = pList.Versions;
        }

        public List<SoftwareVersionNumber> Versions { get; set; }

        public void LoadFromMetadata(string pDir, string pFileName)
        {
            var file = new FileInfo(pDir + "/" + pFileName);
            var other = Serializer.Deserialize(file);
            SetValues(other);
        }

        public void LoadFromMetadata(FileInfo pMDFile)
        {
            var other = Serializer.Deserialize(pMDFile);
            SetValues(other);
        }
    }
}
