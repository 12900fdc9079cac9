/*
 * Declares reading a register's header and footer logos and validating one logo as header or
 * footer, returning a list of strings.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Logo;
using System.Collections.Generic;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ILogoService
    {
        ECRLogoListDTO GetHeaderFooter(CashRegister pCr);

        List<string> Validate(ECRLogoDTO pLogo, CashRegister pcr, bool pIsHeader);
    }
}
