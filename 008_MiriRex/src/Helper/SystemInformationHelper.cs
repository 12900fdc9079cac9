/*
 * Collects facts about the running environment into a SystemInformationDTO: OS version text,
 * processor count, memory, runtime version, installed UI language and OS bitness.
 * GetSystemInformation fills the mostly string-valued fields directly from Environment and
 * CultureInfo, then calls SystemInfoToEnum. That method maps the platform and the major, minor and
 * build numbers of Environment.OSVersion to an OperatingSystemAsEnum value.
 */
using System;
using System.Globalization;
using MiriRex.DTO.System;

// ReSharper disable once CheckNamespace
namespace MiriRex.Helper
{
    public static class SystemInformationHelper
    {
        public static SystemInformationDTO GetSystemInformation()
        {
            SystemInformationDTO systemInformation = new SystemInformationDTO();
            systemInformation.WindowsVersion = Environment.OSVersion.ToString();
            systemInformation.ProcessorCount = Environment.ProcessorCount.ToString();
            // This is the current process's working set in bytes, not the machine's total memory.
            systemInformation.Memory = Environment.WorkingSet.ToString();
            systemInformation.DotNetVersion = Environment.Version.ToString();
            systemInformation.SystemLanguage = CultureInfo.InstalledUICulture.ToString();
            // Reflects the bitness of the operating system, not of this process, so a 32-bit
            // process on 64-bit Windows still reports x64.
            systemInformation.Architecture = (Environment.Is64BitOperatingSystem ? "x64" : "x86");
            systemInformation.OperatingSystem = Environment.OSVersion;
            systemInformation.OperatingSystemAsEnum = SystemInfoToEnum();
            return systemInformation;
        }

        private static OperatingSystemAsEnum SystemInfoToEnum()
        {
            OperatingSystem info = Environment.OSVersion;

            // On the Win32Windows platform only minors 10 and 90 are recognized; any other minor,
            // such as 0, falls through to Unknown.
            if (info.Platform == PlatformID.Win32Windows)
            {
                if (info.Version.Minor == 10) return OperatingSystemAsEnum.Windows98;
                if (info.Version.Minor == 90) return OperatingSystemAsEnum.WindowsME;
            }

            if (info.Platform == PlatformID.Win32NT)
            {
                // NT-Familie

                if (info.Version.Major == 5)
                {
                    if (info.Version.Minor == 0) return OperatingSystemAsEnum.Windows2000;
                    if (info.Version.Minor == 1) return OperatingSystemAsEnum.WindowsXP;
                    if (info.Version.Minor == 2) return OperatingSystemAsEnum.Server2003;
                }

                if (info.Version.Major == 6)
                {
                    if (info.Version.Minor == 0) return OperatingSystemAsEnum.WindowsVista;
                    if (info.Version.Minor == 1) return OperatingSystemAsEnum.Windows7;
                    if (info.Version.Minor == 2) return OperatingSystemAsEnum.Windows8;
                    // Version 6.3 is mapped to the same Windows8 value as 6.2.
                    if (info.Version.Minor == 3) return OperatingSystemAsEnum.Windows8;
                }

                if (info.Version.Major == 10)
                {
                    // Windows 10 ab Build 22000 ist eigentlich Windows 11
                    if (info.Version.Build >= 22000) return OperatingSystemAsEnum.Windows11;

                    // Any other 10.x build, e.g. 10.0.19045, is reported as Windows10, while
                    // 10.0.22631 already returned Windows11 above.
                    return OperatingSystemAsEnum.Windows10;
                }
            }

            // Reached for non-Windows platforms and for any Windows version not matched above,
            // such as NT 6.4.
            return OperatingSystemAsEnum.Unknown;
        }
    }
}
