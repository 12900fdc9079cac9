/*
 * Records a clock update as the time before and after it, encoding both as ASN.1 UTC time strings
 * in a TLV list and printing them on two lines.
 */
using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;
using System;

namespace CytaNex.LogMessages.ApplicationData.System
{
    public partial class UpdateTimeData : ACertifiedDataSystem
    {
        #region Properties (2) 

        // No Documentation
        public DateTime TimeBeforeUpdate { get; set; }
        // No Documentation
        public DateTime TimeAfterUpdate { get; set; }

        #endregion Properties 

        #region Methods (5) 

        // No Documentation
        public override TlvDataList ToTLV()
        {
            TlvDataList retVal = new TlvDataList();
            String timeBeforeUpdate = ConvertHelper.DateTime2UTCAsn1(TimeBeforeUpdate);
            String timeAfterUpdate = ConvertHelper.DateTime2UTCAsn1(TimeAfterUpdate);

            // The before-time goes under TagType.PRIM_DATA and the after-time under 0x82, in that
            // order; ACertifiedDataSystem.FromTLV hands each entry to ReadTag with its tag, so
            // reading depends on these tag values.
            retVal.Add((byte)TagType.PRIM_DATA, "timeBeforeUpdate", timeBeforeUpdate);
            retVal.Add((byte)0x82, "timeAfterUpdate", timeAfterUpdate);

            return retVal;
        }

        // No Documentation
        public override string ToString()
        {
            string retVal = "";
            retVal += "TimeBefore: " + this.TimeBeforeUpdate.ToString()+"\n";
            retVal += "TimeAfter: " + this.TimeAfterUpdate.ToString();
            return retVal;
        }

        #endregion Methods 
    } // end of UpdateTimeData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
