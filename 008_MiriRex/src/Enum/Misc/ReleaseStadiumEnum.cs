/*
 * Release stage, with Release as 0 and default, then Beta and Alpha.
 */
using System;

namespace MiriRex.Enum.Misc
{
    public enum ReleaseStadiumEnum
    {
        Release,
        Beta,
        Alpha
    }
}
