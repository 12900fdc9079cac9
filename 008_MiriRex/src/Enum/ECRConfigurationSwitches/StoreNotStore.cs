using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Store is 0 and NotStore is 1, so a zeroed field means Store.
    /// </summary>
    public enum StoreNotStore
    {
        Store,
        NotStore
    }
}
