/*
 * Holds facts about the host system, mostly as preformatted strings. The operating system is kept
 * both as an OperatingSystem object and as an OperatingSystemAsEnum value.
 */
using System;
using MiriRex.Helper;

namespace MiriRex.DTO.System {
    public class SystemInformationDTO {
        public OperatingSystemAsEnum OperatingSystemAsEnum { get; set; }
        public OperatingSystem OperatingSystem { get; set; }
        public string WindowsVersion { get; set; }
        public string DotNetVersion { get; set; }
        public string Architecture { get; set; }
        public string ServicePack { get; set; }
        public string SystemLanguage { get; set; }
        public string ProcessorCount { get; set; }
        public string Memory { get; set; }

        /// <summary>
        /// Writes one "Label: value" entry per line, each ending in "\n". The strings are printed
        /// as stored, so a null value shows as empty.
        /// </summary>
        public override string ToString() {
            return "WindowsVersion: " + WindowsVersion + "\n"
                   + "DotnetVersion: " + DotNetVersion + "\n"
                   + "Architecture: " + Architecture + "\n"
                   + "SystemLanguage: " + SystemLanguage + "\n"
                   + "Processors: " + ProcessorCount + "\n"
                   + "Memory: " + Memory + "\n"
                   + "Memory: " + OperatingSystem + "\n"
                   + "OperatingSystemName: " + OperatingSystemAsEnum + "\n";
        }
    }
}
