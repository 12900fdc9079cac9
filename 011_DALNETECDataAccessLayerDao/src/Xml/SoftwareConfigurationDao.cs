/*
 * Keeps the software configuration as one object in the fixed file Config.cfg under the
 * application config directory, using the serialization helpers of ABinaryDao. Get reads the file
 * back. When the stored object or its DeviceConfiguration is missing, or when reading throws, Get
 * writes a default configuration to the same file and reads it again; after an exception it
 * retries only once. CreateUpdate behaves like Create, because there is only the one file to
 * write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Helper;
using DALNETEC_DataAccessLayer.Dao.Abstract;
using DALNETEC_DataAccessLayer.Dao.Interface;

namespace DALNETEC_DataAccessLayer.Dao.Xml
{
    public class SoftwareConfigurationDao : ABinaryDao<SoftwareConfigurationDTO>, ISoftwareConfigurationDao
    {
        private const string FILENAME = "Config.cfg";
        /// <summary>
        /// Both paths are computed once, when the type is initialized. Inside this class, the
        /// static field named Directory hides System.IO.Directory.
        /// </summary>
        private static readonly string Directory = AppConfigHelper.ReadDirectory(DirectoryType.APPCONFIG) + "/Config/";
        private static readonly string FullFilename = Directory + FILENAME;

        public SoftwareConfigurationDTO Create(SoftwareConfigurationDTO pObject)
        {
            Log.Info("Storing Softwareconfiguration");
            return Serialize(pObject, Directory, FILENAME);
        }

        public SoftwareConfigurationDTO Get()
        {
            return TryGet();
        }

        /// <summary>
        /// With pRetry true, an exception during reading writes the default file and calls
        /// TryGet(false). If that call throws as well, the warning is logged and null is returned.
        /// A null result or a missing DeviceConfiguration without an exception also rewrites the
        /// default and rereads it within the same call, replacing whatever the file held before.
        /// </summary>
        private SoftwareConfigurationDTO TryGet(bool pRetry = true)
        {
            SoftwareConfigurationDTO ret = null;

            try
            {
                ret = Deserialize(FullFilename);
                if (ret == null || ret.DeviceConfiguration == null)
                {
                    CreateStandardConfiguration();
                    ret = Deserialize(FullFilename);
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Error getting Softwareconfiguration", ex);
                if (pRetry)
                {
                    Log.Info("retrieing getting softwareconfiguration");
                    CreateStandardConfiguration();
                    return TryGet(false);
                }
            }

            return ret;
        }

        private void CreateStandardConfiguration()
        {
            Log.Info("Creating StandardconfigFile");
            // The default sets both detection switches to Manual and the preferred medium to Com;
            // all other members keep the DTO's own defaults.
            SoftwareConfigurationDTO defaultConfiguration = new SoftwareConfigurationDTO
            {
                DeviceConfiguration = new DeviceConfigurationDTO
                {
                    SDDeviceDetection = MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Manual,
                    SerialPortDetection = MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Manual,
                    PreferedMedium = MiriRex.Enum.SoftwareSwitches.ECRCommunicationMedium.Com
                },
            };

            // Stores the default through Create, so it goes to the same file that TryGet reads
            // next.
            Create(defaultConfiguration);
        }

        public SoftwareConfigurationDTO CreateUpdate(SoftwareConfigurationDTO pObject)
        {
            return Create(pObject);
        }

        public List<SoftwareConfigurationDTO> Create(List<SoftwareConfigurationDTO> pObjects)
        {
            throw new NotImplementedException();
        }

        public List<SoftwareConfigurationDTO> CreateUpdate(List<SoftwareConfigurationDTO> pObjects)
        {
            throw new NotImplementedException();
        }

        public SoftwareConfigurationDTO GetByID(long pID)
        {
            throw new NotImplementedException();
        }

        public SoftwareConfigurationDTO Update(SoftwareConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public List<SoftwareConfigurationDTO> Update(List<SoftwareConfigurationDTO> pObjects)
        {
            throw new NotImplementedException();
        }

        public void Delete(SoftwareConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public bool Exists(SoftwareConfigurationDTO pObject)
        {
            throw new NotImplementedException();
        }

        public List<SoftwareConfigurationDTO> GetAll()
        {
            throw new NotImplementedException();
        }
    }
}
