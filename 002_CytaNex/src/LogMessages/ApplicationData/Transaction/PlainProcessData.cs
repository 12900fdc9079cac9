/*
 * Process data with no structure of its own, which ProcessDataFactory uses for every unrecognized
 * process type. Each constructor hands its argument to AProcessData. The parameterless one passes
 * an empty ByteList, which that base constructor does not store.
 */
using System;
using CytaNex.Helper.ByteList;

namespace CytaNex.LogMessages.ApplicationData.Transaction
{
    
    public class PlainProcessData : AProcessData
    {
        public PlainProcessData(PlainProcessData pOther) : 
            base(pOther)
        {
        }

        public PlainProcessData(ByteList pPlainBytes) : 
            base(pPlainBytes)
        {
        }

        public PlainProcessData() :
            this(new ByteList())
        {

        }

        public override void Add(AProcessData pData)
        {
            throw new NotImplementedException();
        }

    }
}
