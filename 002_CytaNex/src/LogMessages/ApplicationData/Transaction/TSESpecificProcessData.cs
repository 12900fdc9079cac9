/*
 * Abstract subclass of ATLVData that adds no members, so it only groups its derived types under a
 * shared base.
 */
using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.Transaction
{
    public abstract class TSESpecificProcessData : ATLVData
    {
    }
}
