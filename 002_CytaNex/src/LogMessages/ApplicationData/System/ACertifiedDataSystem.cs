using System.Collections.Generic;
using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.System
{
    /// <summary>
	/// TR: 4.5.1 Systemvorgänge
	/// </summary>
	public abstract class ACertifiedDataSystem : ACertifiedData
    {
        /// <summary>
        /// Reads the entries of the system operation's data (tags 0x81 on), as CertifiedDataFactory does.
        /// </summary>
        public override void FromTLV(List<Tlv> pTLVData)
        {
            if (pTLVData == null) return;
            foreach (Tlv lTlv in pTLVData)
            {
                ReadTag(lTlv.Tag, new ByteList(lTlv.Value), lTlv.Length);
            }
        }

        protected abstract void ReadTag(int pTag, ByteList pContent, int pLength);
    } // end of ACertifiedDataSystem
} // end of namespace CytaNex.LogMessages.ApplicationData.System
