/*
 * Sound switch where Sound is 0, so an unset value means Sound.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum SoundNoSound
    {
        Sound,
        NoSound
    }
}
}
