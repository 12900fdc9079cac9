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

        /// <summary>
        /// With the default empty directory argument the service uses its own directory.
        /// </summary>
        CashregisterList GetAll(string pECRDirectory = "");

        /// <summary>
        /// One overload matches on a register object, the other on manufacturer and serial.
        /// </summary>
        bool CashRegisterExists(MiriRex.DTO.Cashregister.CashRegister pCashRegister);

        CashRegister GetBySerial(string pSerial);

        List<string> GetAllSerials();

        void DeleteCashregister(CashRegister pCashregister);

        bool CashRegisterExists(string pRegisterInfoManufacturer, string pRegisterInfoSerial);

        /// <summary>
        /// Reports whether this tool can handle the described register.
        /// </summary>
        bool CashregisterSupported(RegisterInfo pRegisterInfo);
    }
}
