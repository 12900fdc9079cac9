/*
 * Contract for reading a register's configuration or programming metadata from a directory, and
 * for writing a configuration there and returning the binary files written.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.Helper;
using System;
using System.Collections.Generic;


namespace DALNETEC_ECRWrapper
{
    public interface IDriverFactory
    {

        CashregisterConfiguration Read(CashRegister pCashRegister, String pDirectory);


        CashregisterProgrammingMetadata ReadECRMetaData(CashRegister pCr, string pDirectory);
        List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pCashRegister, CashregisterConfiguration pConfig, String pDirectory);

    }
}
