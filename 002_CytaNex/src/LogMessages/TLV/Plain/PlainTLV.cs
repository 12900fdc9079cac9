/*
 * PlainTLV holds one decoded entry's tag, length and value, plus the bytes collected while reading
 * it. PlainTLVList gathers the entries and sums those bytes.
 */
using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.TLV.Plain
{
    public class PlainTLV
    {
        public byte Tag { get; set; }
        public int Length { get; set; }
        public ByteList Value { get; set; }
        public ByteList PlainBytes { get; set; }

        public override string ToString()
        {
            string lResult = "";
            lResult += "T: " + Tag + " L: " +  Length + " V: " + Value;
            if (Value != null)
            {
                lResult += " (" + Value.Count + ")";
            }
            return lResult;
        }
    }

    public class PlainTLVList : List<PlainTLV>
    {
        /// <summary>
        /// Sums the PlainBytes counts, skipping null entries and entries without PlainBytes; an
        /// empty list gives 0.
        /// </summary>
        public Int64 ByteCount
        {
            get
            {
                int i = 0;
                foreach (PlainTLV lTLV in this)
                {
                    if (lTLV == null || lTLV.PlainBytes == null)
                        continue;
                    i += lTLV.PlainBytes.Count;
                }

                return i;
            }
        }
    }
}
