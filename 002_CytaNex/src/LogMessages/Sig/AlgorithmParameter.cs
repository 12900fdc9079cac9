/*
 * A TLV element type whose conversions are all unsupported: ToTLV and both FromTLV overloads throw
 * NotSupportedException, so any code that serializes or parses an instance gets that exception.
 */
using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.Sig
{
    public class AlgorithmParameter : ATLVData
    {
        public override TlvDataList ToTLV()
        {
            throw new NotSupportedException();
        }

        public override void FromTLV(List<BerTlv.Tlv> pTLVData)
        {
            throw new NotSupportedException();
        }

        public override void FromTLV(ByteList pPlainTLVData)
        {
            throw new NotSupportedException();
        }
    }
}
