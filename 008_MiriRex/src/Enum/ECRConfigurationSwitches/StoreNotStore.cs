/*
 * Store switch where Store is 0, so an unset value means Store.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum StoreNotStore
    {
        Store,
        NotStore
    }
}
}
