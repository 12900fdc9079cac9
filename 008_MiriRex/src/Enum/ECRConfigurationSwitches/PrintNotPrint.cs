using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Print is 0 and NotPrint is 1, so a zeroed field reads as Print.
    /// </summary>
    public enum PrintNotPrint
    {
        Print,
        NotPrint
    }
}
