/*
 * Declares sending a register configuration and reading one back from a medium, each driven by a
 * parameter object.
 */
using MiriRex.DTO.Configuration;

namespace DALNETEC_Core.Service.Transfer
{
    public interface IConfigurationTransferService
    {
        void SendConfiguration(SendConfigurationParameter pPara);

        CashregisterConfiguration ReadConfigurationFromMedium(ReadConfigurationParameter pPara);
    }
}
