/*
 * Compares two byte arrays position by position and returns the indices where they differ. Every
 * index past the end of the shorter array counts as a difference.
 */
using System;
using System.Collections.Generic;

namespace CytaNex.Helper.ByteList.ByteDif
{
    public static class ByteArrayDifference
    {
        public static List<int> CreateDif(byte[] pA, byte[] pB)
        {
            if (pB == null || pA == null)
            {
                throw new ArgumentNullException();
            }

            var lResult = new List<int>();
            // Example: A = 01 02 03 and B = 01 09 give 1 (02 vs 09) and 2 (no byte in B). When the
            // lengths are equal, pB is taken as the longer one, which changes nothing.
            var lBiggest = pA.Length > pB.Length ? pA : pB;
            var lSmallest = pA.Length > pB.Length ? pB : pA;

            for (var lI = 0; lI < lBiggest.Length; lI++)
            {
                var lCurrentByteInBig = lBiggest[lI];
                byte lCurrentForDif = 0x00;
                var lIsAlreadySet = false;
                if (lSmallest.Length > lI)
                {
                    lCurrentForDif = lSmallest[lI];
                    lIsAlreadySet = true;
                }

                if (lCurrentForDif != lCurrentByteInBig || !lIsAlreadySet)
                {
                    lResult.Add(lI);
                }
            }

            return lResult;
        }
    }
}
