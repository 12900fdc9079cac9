/*
 * Process data for the SonstigerVorgang kind, which ProcessDataFactory creates and copies. Its
 * payload is kept in Data. The copy constructor assigns the source's Data reference, so both
 * objects then share one list. The parameterless constructor passes null to its base and starts
 * Data as an empty list.
 */
using System;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;

namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.MiscData
{
    public class ProcessDataMiscReceipt : CashregisterSpecificProcessData
    {
        public ByteList Data { get; set; }

        public override String ToString()
        {
            // Data is appended after the base text through its own string form.
            return base.ToString() + Data;
        }

        public override void Add(AProcessData pData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Data is taken over from the source; a null source leaves Data null.
        /// </summary>
        public ProcessDataMiscReceipt(ProcessDataMiscReceipt pOther)
            : base(pOther)
        {
            if (pOther == null)
            {
                return;
            }
            Data = pOther.Data;
        }

        public ProcessDataMiscReceipt()
            : base(null)
        {
            Data = new ByteList();
        }
    }
}
