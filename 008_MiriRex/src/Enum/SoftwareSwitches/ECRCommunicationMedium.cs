/*
 * Five media numbered 0 to 4; Unknown is 4 and ExternalMedium the default.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum ECRCommunicationMedium
    {
        ExternalMedium,
        Com,
        ECRPackage,
        PreInterpretedConfigurationFile,
        Unknown
    }
}
