/*
 * Picks a driver for a cash register and delegates reading, writing, metadata, RAM-allocation and
 * consistency work to it, through one lazily created shared instance. GetDriver returns the first
 * entry in a fixed driver list whose CashRegisterSupported accepts the register, and throws if
 * none does. Read, ReadECRMetaData and WriteConfig set the driver's working directory before
 * delegating. The driver objects are built once with the factory, so every call for the same model
 * reuses the same driver object. DriverExists runs the same check but answers false instead of
 * throwing.
 */
using log4net;
using MiriRex;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver;
using DALNETEC_ECRWrapper.Driver.Interface;
using System;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper
{
    public class DriverFactory : IDriverFactory
    {
        private static DriverFactory mInstance = null;
        /// <summary>
        /// Order matters: GetDriver returns the first entry that accepts a register, so if two
        /// drivers claim the same model, the earlier one wins.
        /// </summary>
        protected List<IECRWrapper> Drivers = new List<IECRWrapper>
        {
            new ECR120(),
            new ECR220(),
        };

        /// <summary>
        /// Private, so instances come only through Instance.
        /// </summary>
        private DriverFactory()
        {
        }

        public static DriverFactory Instance
        {
            get
            {
                return mInstance ?? (mInstance = new DriverFactory());
            }
        }

        public IECRWrapper GetDriver(CashRegister pRegister)
        {
            if (Drivers != null)
            {
                foreach (IECRWrapper driver in Drivers)
                {
                    if (driver.CashRegisterSupported(pRegister))
                    {
                        return driver;
                    }
                }
            }
            // Throwing instead of returning null lets GetRamAllocationFromFile and
            // CheckBinaryFileConsistency call the result directly without a check.
            throw new Exception("No Wrapper for model found: " + pRegister.CashregisterModel);
        }

        /// <summary>
        /// Start the reading process of the ECR configuration.
        /// </summary>
        /// <param name="pCashRegister"> the ECR the driver shall use to read the configuration</param>
        /// <param name="pDirectory">the directory the driver instance shall use as working directory</param>
        /// <returns>all information  needed to setup the read data in a configuration object</returns>
        public CashregisterConfiguration Read(CashRegister pCashRegister, string pDirectory)
        {
            if (string.IsNullOrEmpty(pDirectory))
            {
                throw new ArgumentNullException("pDirectory");
            }

            CashregisterConfiguration lConfiguration = null;

            IECRWrapper lDriver = GetDriver(pCashRegister);
            if (lDriver != null)
            {
                // The working directory is set before Read so the driver works in pDirectory.
                // False is passed as the second argument in every call in this class.
                lDriver.SetWorkingDirectory(pDirectory, false);
                lConfiguration = lDriver.Read(pCashRegister);
            }

            return lConfiguration;
        }

        public CashregisterProgrammingMetadata ReadECRMetaData(CashRegister pCr, string pDirectory)
        {
            CashregisterProgrammingMetadata metadata = null;

            // find driver
            IECRWrapper driver = GetDriver(pCr);
            if (driver != null)
            {
                // read file
                driver.SetWorkingDirectory(pDirectory, false);
                metadata = driver.GetProgrammingMetadata(pCr);
            }

            return metadata;
        }

        public List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pCashRegister, CashregisterConfiguration pConfig, string pDirectory)
        {
            if (string.IsNullOrEmpty(pDirectory))
            {
                throw new ArgumentNullException();
            }

            List<ECRBinaryConfigurationFile> lResult = null;

            IECRWrapper lDriver = GetDriver(pCashRegister);
            if (lDriver != null)
            {
                lDriver.SetWorkingDirectory(pDirectory, false);
                lResult = lDriver.WriteConfig(pCashRegister, pConfig);
            }

            return lResult;
        }

        public ECRRamAllocationDTO GetRamAllocationFromFile(CashRegister pCashRegister, ECRBinaryFile pSmodeFile)
        {
            return GetDriver(pCashRegister).GetRamAllocationFromFile(pSmodeFile);
        }

        /// <summary>
        /// Same first-match scan as GetDriver, but a missing driver gives false rather than an
        /// exception, so callers can test before calling methods that throw.
        /// </summary>
        public bool DriverExists(CashRegister pCr)
        {
            if (Instance.Drivers != null)
            {
                foreach (IECRWrapper driver in Drivers)
                {
                    if (driver.CashRegisterSupported(pCr))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public ProgrammingConsistencyCheckResultDTO CheckBinaryFileConsistency(CashRegister pCashRegister)
        {
            // CheckConsistency receives no register or directory, so its result rests on the
            // selected shared driver object itself.
            return GetDriver(pCashRegister).CheckConsistency();
        }
    }
}
