using System.Collections.Generic;
using MiriRex.DTO.Configuration.System.Functions;

namespace MiriRex.DTO.Configuration.Metadata
{
    /// <summary>
    /// Limits and capabilities of a register model that configurations are checked against.
    /// </summary>
    public class CashregisterProgrammingMetadata
    {
        public CashregisterProgrammingMetadata()
        {
        }

        /// <summary>
        /// Copies every value; the keyboard and RAM metadata are shared, the function list is copied.
        /// A null source gives the defaults.
        /// </summary>
        public CashregisterProgrammingMetadata(CashregisterProgrammingMetadata pOther)
        {
            if (pOther == null) return;
            foreach (var property in typeof(CashregisterProgrammingMetadata).GetProperties())
            {
                if (property.CanWrite) property.SetValue(this, property.GetValue(pOther));
            }
            if (pOther.AvailableFunctions != null)
                AvailableFunctions = pOther.AvailableFunctions.ConvertAll(f => f == null ? null : new FunctionDTO(f));
        }

        /// <summary>
        /// Größe den Zahlen aus der Zahlungsmeldeliste
        /// </summary>
        public int EqualPaymentMessageWidth { get; set; }

        /// <summary>
        /// Metadaten bezüglich der Tastatur
        /// </summary>
        public KeyboardLayoutMetadata Keyboard { get; set; }

        /// <summary>
        /// If the configuration of the ECR can be configurated
        /// </summary>
        public bool IsConfigurable { get; set; }

        /// <summary>
        /// RAM settings
        /// </summary>
        public ECRRamAllocationDTO RamAllocation { get; set; }

        /// <summary>
        /// How many PLU and clerkreports can be registered
        /// </summary>
        public int MaxNumberPluClerkReports { get; set; }

        /// <summary>
        /// Whether PLU and clerkreports are even supported
        /// </summary>
        public bool PluClerkReportsAllowed { get; set; }

        /// <summary>
        /// How many chained sale or %+ positions are allowed per transaction
        /// </summary>
        public int NumberOfAllowedChainingPlus { get; set; }

        public List<FunctionDTO> AvailableFunctions { get; set; }

        /// <summary>
        /// Returns the first function with an exactly matching name, or null when there is none or
        /// the list is unset.
        /// </summary>
        public FunctionDTO GetFunctionByName(string pName)
        {
            if(AvailableFunctions != null)
            {
                foreach (var item in AvailableFunctions)
                {
                    if(item.FunctionName == pName)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Max PLU per Clerk of the ECR
        /// </summary>
        public int MaxNumberPluOnPluList { get; set; }

        /// <summary>
        /// Max amount of PLU PopUp lists
        /// </summary>
        public int MaxPluPopUpLists { get; set; }

        /// <summary>
        /// Max amount of Function Popup lists
        /// </summary>
        public int MaxFunctionPopUpLists { get; set; }

        /// <summary>
        /// Max amount of Functions per Popup list
        /// </summary>
        public int MaxFunctionsPerPopUpList { get; set; }

        /// <summary>
        /// Max amount of supported macros
        /// </summary>
        public int MaxNumberMacros { get; set; }

        /// <summary>
        /// Max amount of supported functions per macro
        /// </summary>
        public int MaxNumberFunctionsPerMacro { get; set; }

        /// <summary>
        /// How many latest Department Groups are supported
        /// </summary>
        public int MaxNumberDepartmentGroups { get; set; }

        /// <summary>
        /// Whether free plu numbers (no membership in priceset)
        /// are valid on a clerk
        /// </summary>
        public bool FreePluNumbersAllowed { get; set; }

        /// <summary>
        /// Max width of receipt header in characters
        /// </summary>
        public int MaxHeaderLineWidth { get; set; }

        /// <summary>
        /// Max width of receipt footer in characters
        /// </summary>
        public int MaxFooterLineWidth { get; set; }

        /// <summary>
        /// Max width of PLU text in characters
        /// </summary>
        public int MaxShortTextWidth { get; set; }

        /// <summary>
        /// Max width of illumination text in characters
        /// </summary>
        public int MaxLongTextWidth { get; set; }

        /// <summary>
        /// Max width of clerk name
        /// </summary>
        public int MaxClerkNameWidth { get; set; }

        /// <summary>
        /// Max width Pin
        /// </summary>
        public int MaxPinWidth { get; set; }

        /// <summary>
        /// Max width of department name
        /// </summary>
        public int MaxDepartmentNameWidth { get; set; }

        /// <summary>
        /// Max width of plu name
        /// </summary>
        public int MaxPluNameWidth { get; set; }

        /// <summary>
        /// How many decimals the taxrate supports
        /// </summary>
        public int TaxrateDecimalPrecision { get; set; }
    }
}
