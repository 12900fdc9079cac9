/*
 * Declares the local register configuration contract: checking whether a register is configurable,
 * loading configurations from a parameter, and storing one while getting the stored configuration
 * back.
 */
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.DTO.Cashregister;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ILocalConfigurationService
    {
        bool IsConfigurable(CashRegister pCr);

        CashregisterConfigurationList Load(Configuration.LoadConfigurationParameter pPara);

        CashregisterConfiguration StoreConfiguration(CashregisterConfiguration pConfiguration);
    }
}
