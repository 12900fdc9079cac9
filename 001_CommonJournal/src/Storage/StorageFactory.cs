using System;
using System.Configuration;
using System.IO;
using BribeLix.Helper;
using Common_Journal.Storage.General;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using Common_Journal.Storage.TSE;

namespace Common_Journal.Storage
{
    /// <summary>
    /// Finds the media of this machine: every ready removable volume, as a Swissbit TSE storage
    /// when the TSE detector recognises it. The appSettings key RemovableVolumeFolder may name a
    /// folder that stands for one more removable volume (e.g. the stand-in TSE drive on a machine
    /// without such a drive); the journal loader skips paths containing "volume".
    /// </summary>
    public class StorageFactory
    {
        public const string RemovableVolumeFolderKey = "RemovableVolumeFolder";

        private static StorageFactory mInstance;

        public static StorageFactory Instance
        {
            get { return mInstance ?? (mInstance = new StorageFactory()); }
        }

        public StorageList GetAll()
        {
            var ret = new StorageList();
            foreach (var drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    ret.Add(CreateRemovable(drive.Name));
                }
            }
            var folder = ConfigurationManager.AppSettings[RemovableVolumeFolderKey];
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                ret.Add(CreateRemovable(Path.GetFullPath(folder) + Path.DirectorySeparatorChar));
            }
            return ret;
        }

        public StorageList GetAll(StorageType pType)
        {
            return GetAll().GetByType(pType);
        }

        /// <summary>
        /// A folder that the detector cannot take as a drive is no TSE.
        /// </summary>
        private static RemovableLocalStorage CreateRemovable(string pRootPath)
        {
            bool isTSE;
            try
            {
                isTSE = SwissbitTSEDetector.IsSwissbitTSE(pRootPath);
            }
            catch (ArgumentException)
            {
                isTSE = false;
            }
            return isTSE ? new SwissbitStorage(pRootPath) : new RemovableLocalStorage(pRootPath);
        }
    }
}
