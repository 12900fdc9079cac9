using CytaNex.LogMessages.TLV.Rich;
using System;


namespace CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General
{
    /// <summary>
    /// Implementation of the Nomenclature for storing the Processdatatype TUP 4.2.4.6 and A_18
    /// </summary>
    public class ProcessDataDataType
    {
        #region Constructors (2)

        // No Documentation
        public ProcessDataDataType(AoProcessDataType pAsEnum)
        {
            // Version is left at 0 here and must be set separately before calling
            // ToProcessTypeString.
            AsEnum = pAsEnum;
        }

        // No Documentation
        public ProcessDataDataType()
        {

        }

        #endregion Constructors

        #region Properties (3)

        // No Documentation
        public AoProcessDataType AsEnum { get; set; }

        // No Documentation
        public int Version { get; set; }

        // No Documentation
        public string AsString { get; set; }

        #endregion Properties

        #region Methods (2)

        // No Documentation
        public override string ToString()
        {
            String resultstring="";
            // For Other, only the free-text AsString is meaningful, so the enum and version are
            // omitted.
            if (this.AsEnum != AoProcessDataType.Other)
            {
                resultstring += "Official: "+AsEnum.ToString()+"\n";
                resultstring += "Version: " + Version.ToString()+"\n";
            }
            resultstring += "AsString: " + AsString;

            return resultstring;
        }
        /// <summary>
        /// Expands the Process Data Type to a valid Process Data Type string.
        /// </summary>
        /// <returns></returns>
        public String ToProcessTypeString()
        {
            // For example, Kassenbeleg with Version 1 gives "Kassenbeleg-V1".
            return AsEnum.ToString() + "-V" + Version.ToString();
        }

        #endregion Methods


    }

    public abstract class CashregisterSpecificProcessData : AProcessData
    {
        #region Constructors (1)

        // No Documentation
        protected CashregisterSpecificProcessData(AProcessData pOther) : base(pOther)
        {
            //Nothing to do.
        }

        #endregion Constructors 



    } // end of CashregisterSpecificProcessData


    /// <summary>
    /// This class and its base only pass the other process data on to AProcessData and add no
    /// state.
    /// </summary>
    public abstract class CashregisterSpecificWithTotalSum: CashregisterSpecificProcessData //according to TUP 4.2.4.6
    {
        #region Constructors (1) 

        // No Documentation
        protected CashregisterSpecificWithTotalSum(AProcessData pOther) : base(pOther)
        {
            //Nothing to do.
        }

        #endregion Constructors 



    } // end of CashregisterSpecificWithSum
}
