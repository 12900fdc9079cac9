/*
 * Declares one lookup that returns the model metadata for a cash register.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.ECRModel;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface IExportService
    {
        ECRMetaData GetECRMetaData(CashRegister pCashRegister);
    }
}
