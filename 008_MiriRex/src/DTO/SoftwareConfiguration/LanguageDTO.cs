/*
 * Holds a language's display name, culture name and flag icon.
 */
using System;

namespace MiriRex.DTO.SoftwareConfiguration
{
    public class LanguageDTO
    {
        public string Name { get; set; }
        public string CultureName { get; set; }
        public Uri FlagIcon { get; set; }
    }
}
