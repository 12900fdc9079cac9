/*
 * Loading is 0, so an unset state reads as Loading, not NotLoaded.
 */
using System;

namespace MiriRex.Enum.SoftwareSwitches
{
    public enum LoadingState
    {
        Loading,
        IsLoaded,
        NotLoaded
    }
}
