/*
 * Adds one mask: bit phase when permutation[0] is 1, else zero.
 */
using System;

namespace MiriRex.Helper
{
    internal class Swapper : PermutationNetwork
    {
        internal Swapper(Byte[] permutation, Int32 phase)
        {
            this.Masks.Add(permutation[0] == 1 ? 1UL << phase : 0UL);
        }
    }
}
