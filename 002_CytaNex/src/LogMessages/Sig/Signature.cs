/*
 * Holds the signature value of a log message as a TLV element that can only be written. ToTLV
 * emits one signatureValue entry and both FromTLV overloads throw, so LogMessage fills it by
 * copying from a parsed message.
 */
using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.Sig
{
    public class Signature : ATLVData
    {
        #region Constructors

        /// <summary>
        /// The copy shares the same SignatureValue ByteList object rather than duplicating its
        /// bytes. A null source leaves the value null.
        /// </summary>
        public Signature(Signature pOther)
        {
            if (pOther == null)
            {
                return;
            }
            SignatureValue = pOther.SignatureValue;
        }

        public Signature()
        {
        }

        #endregion

        public override TlvDataList ToTLV()
        {
            var ret = new TlvDataList();
            ret.Add(SignatureAlgorithmNode.SignatureValue, "signatureValue", SignatureValue, false, false);
            return ret;
        }

        public ByteList SignatureValue
        {
            get;
            set;
        }

        public override void FromTLV(List<BerTlv.Tlv> pTLVData)
        {
            throw new NotSupportedException();
        }

        public override void FromTLV(ByteList pPlainTLVData)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            string ret = "";
            ret += "Sig: " + SignatureValue;
            return ret;
        }
    }
}
