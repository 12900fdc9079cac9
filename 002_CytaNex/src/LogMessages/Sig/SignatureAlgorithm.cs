/*
 * Describes a signature algorithm by name and parameter. Only the name is serialized: ToTLV writes
 * a single algorithm entry and leaves Parameter out, and both FromTLV overloads throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.Sig
{
    public class SignatureAlgorithm : ATLVData
    {
        #region Constructors

        /// <summary>
        /// Copies both strings; a null source leaves both of them null.
        /// </summary>
        public SignatureAlgorithm(SignatureAlgorithm pOther)
        {
            if (pOther == null)
            {
                return;
            }
            Algorithm = pOther.Algorithm;
            Parameter = pOther.Parameter;
        }

        public SignatureAlgorithm()
        {
        }

        #endregion

        public override TlvDataList ToTLV()
        {
            return new TlvDataList()
            {
                {
                    SignatureAlgorithmNode.Algorithm,
                    "algorithm",
                    Algorithm
                },
            };
        }

        public string Algorithm
        {
            get;
            set;
        }

        public string Parameter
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

        /// <summary>
        /// Joins name and parameter with a space; a null part becomes empty text in the
        /// concatenation.
        /// </summary>
        public override string ToString()
        {
            return Algorithm + " " + Parameter;
        }
    }
}
