/*
 * Declares validating a logo against a cash register, as header or footer, and returning a list of
 * strings.
 */
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Cashregister;
using System.Collections.Generic;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface IValidationService
    {
        List<string> ValidateLogo(ECRLogoDTO pECRLogoDTO, CashRegister pCr, bool pIsHeader);
    }
}
