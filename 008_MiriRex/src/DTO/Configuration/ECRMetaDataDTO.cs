namespace MiriRex.DTO.Configuration
{
    using global::System.Collections.Generic;
    using MiriRex.DTO;
    using MiriRex.DTO.ConfigurationTypes;
    using MiriRex.DTO.Configuration.System.Functions;
    using MiriRex.DTO.Configuration.Metadata;


    /// <summary>
    /// define meta structures and information about this specific configuration
    /// </summary>
    public class ECRMetaDataDTO
    {
        /// <summary>
        /// gets or sets the - must-be - total width of a payment line message
        /// </summary>
        public int EqualPaymentMessageWidth
        {
            // Other code uses this as the exact total width of a payment line, not an upper bound.
            get;
            set; 
        }

        /// <summary>
        /// gets or sets the keyboard that represents the metadata of the machine
        /// </summary>
        public KeyboardLayoutMetadataDTO Keyboard
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets a value indication whether the current file is configurable
        /// </summary>
        public bool IsConfigurable
        {
            // When false, the configuration described by this metadata is treated as read-only.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the ram allocation for this ecr
        /// </summary>
        public ECRRamAllocationDTO RamAllocation { get; set; }

        /// <summary>
        /// gets or sets the maximum number of plu clerk reports
        /// </summary>
        public int MaxNumberPluClerkReports
        {
            // Upper bound for PLU clerk reports; only meaningful when PluClerkReportsAllowed is
            // true.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether PLU clerk reports are allowed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if PLU clerk reports are allowed; otherwise, <c>false</c>.
        /// </value>
        public bool PluClerkReportsAllowed { get; set; }
        
        /// <summary>
        /// gets or sets the number of allowed chaining plus
        /// </summary>
        public int NumberOfAllowedChainingPlus
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the available functions
        /// </summary>
        public List<FunctionDTO> AvailableFunctions
        {
            // Null until assigned; readers must check before enumerating, since no constructor
            // initializes it.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of plus on the plu list
        /// </summary>
        public int MaxNumberPluOnPluList
        {
            // All Max* limits default to zero, so an instance whose limits were never loaded
            // allows nothing.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of pop up lists for the plus
        /// </summary>
        public int MaxPluPopUpLists
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of pop up lists for the functions
        /// </summary>
        public int MaxFunctionPopUpLists
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of functions per pop up
        /// </summary>
        public int MaxFunctionsPerPopUpList
        {
            // Limit applies to each pop-up list separately; the number of lists is capped by
            // MaxFunctionPopUpLists.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of macros
        /// </summary>
        public int MaxNumberMacros
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of functions per macro
        /// </summary>
        public int MaxNumberFunctionsPerMacro
        {
            // Per-macro cap; the total number of macros is capped by MaxNumberMacros.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum amount of Department Groups
        /// </summary>
        public int MaxNumberDepartmentGroups
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets a value indication whether plu numbers can be assigned arbitrary
        /// </summary>
        public bool FreePluNumbersAllowed
        {
            // When false, PLU numbers cannot be assigned arbitrarily.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum allowed length of text on the header lines
        /// </summary>
        public int MaxHeaderLineWidth
        {
            get;
            set;
        }

         /// <summary>
        /// gets or sets the maximum allowed length of text on the footer lines
        /// </summary>
        public int MaxFooterLineWidth
        {
            get;
            set;
        }

       

        /// <summary>
        /// gets or sets the maximum allowed length of text on the short text lines
        /// e.g. department, plu and clerk report bonprint texts.
        /// </summary>
        public int MaxShortTextWidth
        {
            // Short and long text widths are separate limits for the same kinds of bonprint text,
            // so each text must be checked against the width of its own line type.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum allowed length of text on the long text lines
        /// e.g. department, plu and clerk report bonprint texts.
        /// </summary>
        public int MaxLongTextWidth
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum allowed length of text on the clerk name lines
        /// </summary>
        public int MaxClerkNameWidth
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum allowed length of the clerk pin
        /// </summary>
        public int MaxPinWidth
        {
            // Counts characters of the clerk PIN, not its numeric value.
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum length of the department name
        /// </summary>
        public int MaxDepartmentNameWidth
        {
            get;
            set;
        }

        /// <summary>
        /// gets or sets the maximum length of the plu name
        /// </summary>
        public int MaxPluNameWidth
        {
            get;
            set;
        }
    } // ECRMetaDataDTO
}
