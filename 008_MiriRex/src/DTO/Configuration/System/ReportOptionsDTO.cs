/*
 * Holds report switches: three yes/no options, one print style and fifteen output-location
 * settings, each as an enum property over a public int property that keeps the value. Getters cast
 * the int to the enum and setters cast back, so the number and the enum are one value seen two
 * ways. A new instance starts with every number at 0, and the copy constructor carries all
 * nineteen values from another instance. Several backing ints have names that differ from their
 * enum view's name, which matters to any code that works with the numbers by name.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration.System
{
    public class ReportOptionsDTO
    {
        /// <summary>
        /// Every backing int starts at 0, so each option reads as its enum's value 0 until it is
        /// set.
        /// </summary>
        public ReportOptionsDTO() { }

        /// <summary>
        /// Copies all nineteen options from the source; each assignment writes into this instance's
        /// own int, so the copy does not follow later changes to the source.
        /// </summary>
        public ReportOptionsDTO(ReportOptionsDTO pReportOptions)
        {
            // A null source leaves the instance at its all-zero defaults instead of throwing.
            if (pReportOptions == null) return;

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
            // AllClerkGrandTotalOutput is the int store itself, not an enum view, so this line
            // copies the number directly; the result is the same as copying through
            // AllClerkGranTotalOutput.
            AllClerkGrandTotalOutput = pReportOptions.AllClerkGrandTotalOutput;
            AllDepartmentGranTotalOutput = pReportOptions.AllDepartmentGranTotalOutput;
            AllPluGranTotalOutput = pReportOptions.AllPluGranTotalOutput;
            AllTrainingClerkGranTotalOutput = pReportOptions.AllTrainingClerkGranTotalOutput;
            AllTrainingClerkOutput = pReportOptions.AllTrainingClerkOutput;
        }
        
        public int ClerkSelfInvoiceAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ClerkSelfInvoice
        {
            get { return (ECRConfigurationSwitches.YesNo)ClerkSelfInvoiceAsInt; }
            set { ClerkSelfInvoiceAsInt = (int)value; }
        }

        public int FinancialReportBOnTableAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo FinancialReportBOnTable
        {
            get { return (ECRConfigurationSwitches.YesNo)FinancialReportBOnTableAsInt; }
            set { FinancialReportBOnTableAsInt = (int)value; }
        }

        /// <summary>
        /// ZeroSkip is backed by ZeroSkipAsint, spelled with a lower-case "int", as are
        /// AllClerkOutputAsint and AllTrainingClerkGranTotalOutputAsint; code that sets these
        /// numbers by name must use that exact spelling.
        /// </summary>
        public int ZeroSkipAsint { get; set; }
        public ECRConfigurationSwitches.YesNo ZeroSkip
        {
            get { return (ECRConfigurationSwitches.YesNo)ZeroSkipAsint; }
            set { ZeroSkipAsint = (int)value; }
        }

        /// <summary>
        /// PrintStyle is the only option here typed NormalCompressed, so its number follows that
        /// enum and not YesNo or PrintOutputLocation.
        /// </summary>
        public int PrintStyleAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed PrintStyle
        {
            get { return (ECRConfigurationSwitches.NormalCompressed)PrintStyleAsInt; }
            set { PrintStyleAsInt = (int)value; }
        }

        /// <summary>
        /// From here on every option is a PrintOutputLocation stored as that enum's number; since
        /// the cast does not check range, a stored number with no matching member comes back as an
        /// unnamed value.
        /// </summary>
        public int FinancialOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation FinancialOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)FinancialOutputAsInt; }
            set { FinancialOutputAsInt = (int)value; }
        }

        public int AllClerkOutputAsint { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllClerkOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllClerkOutputAsint; }
            set { AllClerkOutputAsint = (int)value; }
        }

        /// <summary>
        /// The number for DepartmentPluClerkOutput is kept in DepartPluClerkOutputAsInt, and the
        /// one for AllPluOuput in AllPluOutputAsInt, so the int name cannot be found by appending
        /// AsInt to the enum name.
        /// </summary>
        public int DepartPluClerkOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation DepartmentPluClerkOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)DepartPluClerkOutputAsInt; }
            set { DepartPluClerkOutputAsInt = (int)value; }
        }

        public int AllDepartmentOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllDepartmentOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllDepartmentOutputAsInt; }
            set { AllDepartmentOutputAsInt = (int)value; }
        }

        public int AllPluOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllPluOuput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllPluOutputAsInt; }
            set { AllPluOutputAsInt = (int)value; }
        }

        public int UrgentPluAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation UrgentPlu
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)UrgentPluAsInt; }
            set { UrgentPluAsInt = (int)value; }
        }

        public int HourlyOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation HourlyOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)HourlyOutputAsInt; }
            set { HourlyOutputAsInt = (int)value; }
        }

        public int OpenTableOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation OpenTableOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)OpenTableOutputAsInt; }
            set { OpenTableOutputAsInt = (int)value; }
        }

        public int ElectronicJournalOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation ElectronicJournalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)ElectronicJournalOutputAsInt; }
            set { ElectronicJournalOutputAsInt = (int)value; }
        }

        public int FinancialGrandTotalOutputAsInt { get; set; }

        public ECRConfigurationSwitches.PrintOutputLocation FinancialGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)FinancialGrandTotalOutputAsInt; }
            set { FinancialGrandTotalOutputAsInt = (int)value; }
        }

        /// <summary>
        /// Unlike the other stores this int has no AsInt suffix; setting AllClerkGranTotalOutput =
        /// x stores (int)x here, and reading it casts this number back to PrintOutputLocation.
        /// </summary>
        public int AllClerkGrandTotalOutput { get; set; }

        public ECRConfigurationSwitches.PrintOutputLocation AllClerkGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllClerkGrandTotalOutput; }
            set { AllClerkGrandTotalOutput = (int)value; }
        }

        public int AllDepartmentGrandTotalOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllDepartmentGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllDepartmentGrandTotalOutputAsInt; }
            set { AllDepartmentGrandTotalOutputAsInt = (int)value; }
        }

        public int AllPluGrandTotalOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllPluGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllPluGrandTotalOutputAsInt; }
            set { AllPluGrandTotalOutputAsInt = (int)value; }
        }

        public int AllTrainingClerkOutputAsInt { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllTrainingClerkOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllTrainingClerkOutputAsInt; }
            set { AllTrainingClerkOutputAsInt = (int)value; }
        }

        /// <summary>
        /// The last pair follows the same pattern: AllTrainingClerkGranTotalOutput reads the cast
        /// of this int and writes its own number back here.
        /// </summary>
        public int AllTrainingClerkGranTotalOutputAsint { get; set; }
        public ECRConfigurationSwitches.PrintOutputLocation AllTrainingClerkGranTotalOutput
        {
            get { return (ECRConfigurationSwitches.PrintOutputLocation)AllTrainingClerkGranTotalOutputAsint; }
            set { AllTrainingClerkGranTotalOutputAsint = (int)value; }
        }
    }
}
