/*
 * Declares the contract for storing, finding, checking and deleting cash registers, and for
 * reading their metadata and functions. Registers are looked up by serial, or by manufacturer plus
 * serial. CashRegisterExists is overloaded to take either a whole register or those two strings.
 * GetAll takes an optional directory that defaults to an empty string.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Metadata;
using System.Collections.Generic;
using CashRegister = MiriRex.DTO.Cashregister.CashRegister;
using MiriRex.DTO.Configuration.System.Functions;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ICashRegisterService
    {
        CashRegister Store(CashRegister pCashregister);

        CashregisterList GetAll(string pECRDirectory = "");

        bool CashRegisterExists(MiriRex.DTO.Cashregister.CashRegister pCashRegister);

        CashRegister GetBySerial(string pSerial);

        CashregisterProgrammingMetadata GetECRMetadata(CashRegister pCashRegister);

        List<string> GetAllSerials();

        void DeleteCashregister(CashRegister pCashregister);

        FunctionDTO GetECRFunctionByName(CashRegister pRegister, string pFunctionName);

        bool CashRegisterExists(string pRegisterInfoManufacturer, string pRegisterInfoSerial);

        bool CashregisterSupported(RegisterInfo pRegisterInfo);
    }
}
