/*
 * Base for every certified-data payload, adding only the operation type that CertifiedDataFactory
 * assigns to each result it builds.
 */
using BerTlv;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.System;
using CytaNex.LogMessages.General;
using CytaNex.LogMessages.Helper;
using CytaNex.LogMessages.TLV.Rich;

namespace CytaNex.LogMessages.ApplicationData.General
{
    public abstract class ACertifiedData : ATLVData
    {
        public OperationType OperationType { get; set; }
    }
}
