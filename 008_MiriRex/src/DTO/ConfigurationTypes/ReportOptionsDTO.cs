using System;
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// DTO for the ReportOptions functional option
    /// </summary>
    public class ReportOptionsDTO
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReportOptionsDTO()
        {
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="pReportOptions">Object to be copied</param>
        public ReportOptionsDTO(ReportOptionsDTO pReportOptions)
        {
            // With a null source nothing is copied and every output location and switch keeps its
            // stored default of 0.
            if (pReportOptions == null) return;

            // Each assignment goes through the enum property and so writes the matching AsInt
            // integer; that integer is what holds the state.
            ClerkSelfInvoice = pReportOptions.ClerkSelfInvoice;
            FinancialReportBOnTable = pReportOptions.FinancialReportBOnTable;
            ZeroSkip = pReportOptions.ZeroSkip;
            PrintStyle = pReportOptions.PrintStyle;
            FinancialOutput = pReportOptions.FinancialOutput;
            AllClerkOutput = pReportOptions.AllClerkOutput;
            DepartmentPluClerkOutput = pReportOptions.DepartmentPluClerkOutput;
            AllDepartmentOutput = pReportOptions.AllDepartmentOutput;
            AllPluOuput = pReportOptions.AllPluOuput;
            UrgentPlu = pReportOptions.UrgentPlu;
            HourlyOutput = pReportOptions.HourlyOutput;
            OpenTableOutput = pReportOptions.OpenTableOutput;
            ElectronicJournalOutput = pReportOptions.ElectronicJournalOutput;
            FinancialGranTotalOutput = pReportOptions.FinancialGranTotalOutput;
            // AllClerkGrandTotalOutput here is the plain integer property, not the enum view
            // AllClerkGranTotalOutput, so the raw stored value is copied directly.
            AllClerkGrandTotalOutput = pReportOptions.AllClerkGrandTotalOutput;
            // The copy constructor assigns only the properties listed here.
            AllPluGranTotalOutput = pReportOptions.AllPluGranTotalOutput;
            AllDepartmentGranTotalOutput = pReportOptions.AllDepartmentGranTotalOutput;
            AllTrainingClerkGranTotalOutput = pReportOptions.AllTrainingClerkGranTotalOutput;
            AllTrainingClerkOutput = pReportOptions.AllTrainingClerkOutput;
        }
        #endregion

        #region Properties
        /// <summary>
        /// ClerkSelfInvoiceAsInt
        /// </summary>
        public int ClerkSelfInvoiceAsInt { get; set; }

        /// <summary>
        ///If Clerk can produce Invoices for themselves - Yes ?No 
        /// </summary>
        public ECRConfigurationSwitches.YesNo ClerkSelfInvoice
        {
            // YesNo values are cast from the stored integer without a check, so any number outside
            // the enum's members passes through unchanged.
            get { return (ECRConfigurationSwitches.YesNo)ClerkSelfInvoiceAsInt; }
            set { ClerkSelfInvoiceAsInt = (int)value; }
        }
        
        /// <summary>
        /// FinancialReportBofTableAsInt
        /// </summary>
        public int FinancialReportBOnTableAsInt { get; set; }

        /// <summary>
        /// Financial Report Based on Table ? - Yes or No
        /// </summary>
        public ECRConfigurationSwitches.YesNo FinancialReportBOnTable
        {
            get { return (ECRConfigurationSwitches.YesNo)FinancialReportBOnTableAsInt; }
            set { FinancialReportBOnTableAsInt = (int)value; }
        }

        /// <summary>
        /// ZeroSkipAsInt
        /// </summary>
        public int ZeroSkipAsint { get; set; }

        /// <summary>
        /// Zero Skip Listing ?
        /// </summary>
        public ECRConfigurationSwitches.YesNo ZeroSkip
        {
            get { return (ECRConfigurationSwitches.YesNo)ZeroSkipAsint; }
            set { ZeroSkipAsint = (int)value; }
        }

        /// <summary>
        /// Receipt As An Int
        /// </summary>
        public int PrintStyleAsInt { get; set; }

        /// <summary>
        /// Normal or Compressed print - Report
        /// </summary>
        public ECRConfigurationSwitches.NormalCompressed PrintStyle
        {
            // PrintStyleAsInt backs the report print style even though its summary speaks of a
            // receipt.
            get { return (ECRConfigurationSwitches.NormalCompressed)PrintStyleAsInt; }
            set { PrintStyleAsInt = (int)value; }
        }

        /// <summary>
        /// Financial Output As Int
        /// </summary>
        public int FinancialOutputAsInt { get; set; }

        /// <summary>
        /// Printer or Display - Finanicial
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation FinancialOutput
        {
            // PrintOutputLocation is read straight from the stored integer; choosing printer or
            // display is nothing more than which number is kept here.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)FinancialOutputAsInt; }
            set { FinancialOutputAsInt = (int)value; }
        }

        /// <summary>
        /// All Clerk OutputAsInt
        /// </summary>
        public int AllClerkOutputAsint { get; set; }

        /// <summary>
        /// Clerk Individual
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllClerkOutput
        {
            // Name casing differs between the integer properties, such as AllClerkOutputAsint and
            // ZeroSkipAsint; storage code has to use each name exactly as written.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllClerkOutputAsint; }
            set { AllClerkOutputAsint = (int)value; }
        }

        /// <summary>
        /// DepartmentPluClerkOutputAsInt
        /// </summary>
        public int DepartPluClerkOutputAsInt { get; set; }

        /// <summary>
        /// Clerk Department Plu
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation DepartmentPluClerkOutput
        {
            // The integer property is named DepartPluClerkOutputAsInt and the enum
            // DepartmentPluClerkOutput, so code that maps names by adding AsInt will not find it.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)DepartPluClerkOutputAsInt; }
            set { DepartPluClerkOutputAsInt = (int)value; }
        }

        /// <summary>
        /// Department OutputAsInt
        /// </summary>
        public int AllDepartmentOutputAsInt { get; set; }

        /// <summary>
        /// All Department
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllDepartmentOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllDepartmentOutputAsInt; }
            set { AllDepartmentOutputAsInt = (int)value; }
        }

        /// <summary>
        /// PLU OutputAsInt
        /// </summary>
        public int AllPluOutputAsInt { get; set; }

        /// <summary>
        /// ALL PLU Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllPluOuput
        {
            // The enum property is spelled AllPluOuput while its integer is AllPluOutputAsInt;
            // both names must stay as they are for code that binds to them.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllPluOutputAsInt; }
            set { AllPluOutputAsInt = (int)value; }
        }

        /// <summary>
        /// UrgentPluAsInt
        /// </summary>
        public int UrgentPluAsInt { get; set; }

        /// <summary>
        /// Urgent Plu Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation UrgentPlu
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)UrgentPluAsInt; }
            set { UrgentPluAsInt = (int)value; }
        }

        /// <summary>
        /// Hourly OutputAsInt
        /// </summary>
        public int HourlyOutputAsInt { get; set; }

        /// <summary>
        /// Hourly Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation HourlyOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)HourlyOutputAsInt; }
            set { HourlyOutputAsInt = (int)value; }
        }

        /// <summary>
        /// OpenTableOutputAsInt
        /// </summary>
        public int OpenTableOutputAsInt { get; set; }

        /// <summary>
        /// Open Table Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation OpenTableOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)OpenTableOutputAsInt; }
            set { OpenTableOutputAsInt = (int)value; }
        }

        /// <summary>
        /// Electronic Journal OutputAsInt
        /// </summary>
        public int ElectronicJournalOutputAsInt { get; set; }

        /// <summary>
        /// EJ Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation ElectronicJournalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)ElectronicJournalOutputAsInt; }
            set { ElectronicJournalOutputAsInt = (int)value; }
        }

        /// <summary>
        /// Financial Grand Total OutputasInt
        /// </summary>
        public int FinancialGrandTotalOutputAsInt { get; set; }

        /// <summary>
        /// Financial Grand Total Output - Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation FinancialGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)FinancialGrandTotalOutputAsInt; }
            set { FinancialGrandTotalOutputAsInt = (int)value; }
        }

        /// <summary>
        /// Clerk Grand Total Output as Integer
        /// </summary>
        public int AllClerkGrandTotalOutput { get; set; }

        /// <summary>
        /// All Clerk Grandtotal Output
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllClerkGranTotalOutput
        {
            // Here the plain integer has no AsInt suffix and the enum carries the shorter "Gran"
            // spelling, the reverse of the naming pattern elsewhere in the class.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllClerkGrandTotalOutput; }
            set { AllClerkGrandTotalOutput = (int)value; }
        }

        /// <summary>
        /// AllDepartmentGrandTotalOutputAsInt
        /// </summary>
        public int AllDepartmentGrandTotalOutputAsInt { get; set; }

        /// <summary>
        /// All Department Grandtotal Output
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllDepartmentGranTotalOutput
        {
            // The enum views on the grand total outputs use "Gran" while their integers use
            // "Grand"; any name-based mapping has to match both spellings.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllDepartmentGrandTotalOutputAsInt; }
            set { AllDepartmentGrandTotalOutputAsInt = (int)value; }
        }

        /// <summary>
        /// All Plu Grand Total Ouput As Integer
        /// </summary>
        public int AllPluGrandTotalOutputAsInt { get; set; }

        /// <summary>
        /// All Plu GrandTotal Output
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllPluGranTotalOutput
        {
            // The copy constructor copies AllPluGrandTotalOutputAsInt through this enum property.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllPluGrandTotalOutputAsInt; }
            set { AllPluGrandTotalOutputAsInt = (int)value; }
        }

        /// <summary>
        /// AllTrainingClerkOutputAsInt
        /// </summary>
        public int AllTrainingClerkOutputAsInt { get; set; }

        /// <summary>
        /// All Training Clerk Report Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllTrainingClerkOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllTrainingClerkOutputAsInt; }
            set { AllTrainingClerkOutputAsInt = (int)value; }
        }

        /// <summary>
        /// AllTrainingClerkGranTotalOutputAsint
        /// </summary>
        public int AllTrainingClerkGranTotalOutputAsint { get; set; }

        /// <summary>
        /// All Training Clerk Report Grand Total Output Location
        /// </summary>
        public ECRConfigurationSwitches.PrintOutputLocation AllTrainingClerkGranTotalOutput
        {
            // The integer name ends in "Asint" in lower case, unlike most AsInt properties in this
            // class.
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllTrainingClerkGranTotalOutputAsint; }
            set { AllTrainingClerkGranTotalOutputAsint = (int)value; }
        }

        #endregion
    }
}
