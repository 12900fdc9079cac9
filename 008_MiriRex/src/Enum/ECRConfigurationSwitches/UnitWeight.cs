using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Gram is 0, so a default-initialized field selects grams.
    /// </summary>
    public enum UnitWeight
    {
        Gram,
        Oz
    }
}
