/*
 * Contract a register driver fulfils: reading a whole configuration or its metadata, writing one
 * back as binary files, checking register support, choosing the working directory and validating
 * the files found there.
 */
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.SoftwareConfiguration;
using MiriRex.Helper;

namespace DALNETEC_ECRWrapper.Driver.Interface
{
    public interface IECRWrapper
    {
        CashregisterConfiguration Read(CashRegister pRegister);
        CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister);

        ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile);

        List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterConfiguration pConfig);
        bool CashRegisterSupported(CashRegister pCashRegister);
        /// <summary>
        /// In the base implementation, GetBinaryFile fails until this has set the directory.
        /// </summary>
        void SetWorkingDirectory(string pDirectory, bool pRelativePath = false);
        ProgrammingConsistencyCheckResultDTO CheckConsistency();
    }
}
