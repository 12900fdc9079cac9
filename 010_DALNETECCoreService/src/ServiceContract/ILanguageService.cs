/*
 * Declares listing the available languages and switching the language by culture name.
 */
using MiriRex.DTO.SoftwareConfiguration;
using System.Collections.Generic;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ILanguageService
    {
        void SwitchLanguage(string pCultureName);

        List<LanguageDTO> GetLanguages();
    }
}
