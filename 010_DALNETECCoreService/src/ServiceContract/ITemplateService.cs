/*
 * Declares saving a configuration as a custom template and listing all templates as
 * configurations.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface ITemplateService
    {
        void StoreAsCustomTemplate(CashregisterConfiguration pConf);

        List<CashregisterConfiguration> GetAll();
    }
}
