using BerTlv;
using CytaNex.Helper;
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.ApplicationData.General;
using CytaNex.LogMessages.TLV.Rich;
using System;

namespace CytaNex.LogMessages.ApplicationData.System
{
    // No Documentation
    public partial class InititializeData : ACertifiedDataSystem
    {
        #region Properties (3) 

        /// <summary>
        /// Text description regarding the solution first users
        /// </summary>
        public String Description { get; set; }
        /// <summary>
        /// First user provided identification of the security module manufacturer.
        /// </summary>
        public String Manufacturer { get; set; }
        /// <summary>
        /// Version of the first component regarding fiscal functionality of the supplied solution 
        /// </summary>
        public String Version { get; set; }

        #endregion Properties 

        #region Methods (5) 

        // No Documentation
        public override TlvDataList ToTLV()
        {
            TlvDataList retVal = new TlvDataList();
            // The whole ToString text is stored as one primitive value, so changing the ToString
            // format changes the encoded bytes.
            retVal.Add((byte)TagType.PRIM_DATA, "description", this.ToString());
            return retVal;
        }

        // No Documentation
        public override String ToString()
        {
            String retVal = "";
            // No separators are placed between the fields, so the parts run together in the
            // output.
            retVal += "Description: " + Description;
            retVal += "Manufacturer: " + Manufacturer;
            retVal += "Version: " + Version;

            return retVal;
        }

        #endregion Methods 
    } // end of Initialize InitializeData
} // end of namespace CytaNex.LogMessages.ApplicationData.System
