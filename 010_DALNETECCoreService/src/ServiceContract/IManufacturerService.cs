/*
 * Declares one call that returns a list of cash register models.
 */
using MiriRex.DTO.Cashregister.ECRModel;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IManufacturerService
    {
        CashregisterModelList GetAllModel();
    }
}
