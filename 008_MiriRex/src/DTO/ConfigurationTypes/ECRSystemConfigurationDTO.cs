/*
 * Holds one complete cash-register system configuration as a plain data object made of nested
 * settings objects, lists of per-key or per-rate entries, and a long run of on/off and mode
 * switches. Most switches come in pairs: an int member holds the raw stored number, and an
 * enum-typed property casts that int to the enum when read and casts the enum back when written.
 * Both views therefore share one storage and nothing has to keep them in step. No member validates
 * or initialises anything, so every member keeps its default until a caller assigns it. ToString
 * gives the display text and falls back to a fixed phrase when the configuration has no name.
 */
using System.Collections.Generic;
using MiriRex.Enum;
using SoftwareSwitches = MiriRex.Enum.SoftwareSwitches;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.System;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// There is no constructor or initializer, so a new instance has every list and nested settings
    /// object null, every int at zero and IsCurrentConfiguration false. Each paired enum property
    /// reads as the enum value for 0 until its int is assigned, so whoever builds or loads an
    /// instance must fill every member it relies on.
    /// </summary>
    public class ECRSystemConfigurationDTO
    {
        /// <summary>
        ///  Means: Taxable amount split per tax rate Print activity
        /// </summary>
        public int TaxableAmountSplitPerRatePrintActivityAsInt;
        /// <summary>
        ///  Means: Total Taxable amount (NOT out of tax only!) Print activity 
        /// </summary>
        public int TotalTaxableAmountPrintActivityAsInt;
        /// <summary>
        ///  Means: Taxable amount out of tax split per tax rate Print activity
        /// </summary>
        public int TaxableAmountOutOfTaxSplitPerRatePrintActivityAsInt;
        /// <summary>
        /// A plain flag with no logic behind it; this class does not compare it with other
        /// instances.
        /// </summary>
        public bool IsCurrentConfiguration { get; set; }
        public long ID { get; set; }
        public string ConfigurationName { get; set; }
        public NumberHandlingSettingsDTO NumberHandlingSettings { get; set; }
        public ComPortSettingsDTO ComPortSettings { get; set; }
        public SystemSecurityOptionsDTO SystemSecurityOptions { get; set; }
        /// <summary>
        /// List members like this one are null, not empty, on a fresh instance. Code that loops
        /// over or adds to them needs a null check or must assign a list first.
        /// </summary>
        public List<PaymentMediaKeySettingDTO> PaymentMediaKeySettings { get; set; }
        /// <summary>
        /// Unlike the paired switches further down, these two hold the enum value directly and have
        /// no int member behind them.
        /// </summary>
        public ECRConfigurationSwitches.KitchenPrinterActivity KitchenPrinterActivity { get; set; }
        public ECRConfigurationSwitches.KitchenPrinterActivity1810 KitchenPrinterActivity1810 { get; set; }
        public DrawerSettingDTO DrawerSetting { get; set; }
        public List<ZReportCombinationSettingDTO> ZReportCombinationSetting { get; set; }
        public BottleReturnSettingDTO BottleReturnSetting { get; set; }
        public DateTimeFormatSettingDTO DateTimeFormatSetting { get; set; }
        public int RegisterNumber { get; set; }
        public List<CookingMessageDTO> CookingMessages { get; set; }
        public List<string> EqualPaymentMessages { get; set; }
        public InvoicePrintOptionsDTO InvoicePrintOptions { get; set; }
        public string ExtraInvoiceMessage { get; set; }
        public ReportOptionsDTO ReportOptions { get; set; }
        public TrackingOptionsDTO TrackingOptions { get; set; }
        public GeneralSystemOptionsDTO GeneralSystemOptions { get; set; }
        public ReceiptStyleOptionsDTO ReceiptStyleOptions { get; set; }
        public FinancialReportPrintOptionDTO FinancialReportPrintOption { get; set; }
        public OrderReceiptPrintOptionsDTO OrderReceiptPrintOptions { get; set; }
        public List<TareKeySettingDTO> TareKeySettings { get; set; }
        public NsKeySettingDTO NsKeySettingDTO { get; set; }
        public int GeneralUnitWeight { get; set; }
        public List<HalfPintSettingDTO> HalfPintSettings { get; set; }
        public List<BarcodeTypeDTO> BarcodeTypes { get; set; }
        /// <summary>
        /// From here on, each AsInt property is the storage and the enum property on the following
        /// line is a typed view of it. Example: setting JournalActivity to a member whose
        /// underlying value is 2 stores 2 here, and reading JournalActivity back casts 2 to that
        /// same member.
        /// </summary>
        public int JournalActivityAsInt { get; set; }
        /// <summary>
        /// The cast does not check that the number names an enum member. If JournalActivityAsInt
        /// holds 7 and no member has value 7, the getter still returns (JournalActivity)7 as an
        /// unnamed value, and the setter writes any enum value straight back as its number.
        /// </summary>
        public ECRConfigurationSwitches.JournalActivity JournalActivity { get { return (ECRConfigurationSwitches.JournalActivity)JournalActivityAsInt; } set { JournalActivityAsInt = (int)value; } }
        public TextConfigurationDTO TextConfiguration { get; set; }
        /// <summary>
        /// This backing name ends in "Asint" with a lower-case i, and so does
        /// ZeroPriceRegistrationAsint. Any code that finds these members by name has to use that
        /// exact spelling.
        /// </summary>
        public int ElectronicJournalInputModeAsint { get; set; }
        public ECRConfigurationSwitches.ElectronicJournalInputMode ElectronicJournalInputMode { get { return (ECRConfigurationSwitches.ElectronicJournalInputMode)ElectronicJournalInputModeAsint; } set { ElectronicJournalInputModeAsint = (int)value; } }
        public int WarningBeepFullElectronicJournalAtEndAsInt { get; set; }
        /// <summary>
        /// The end and start warnings are two independent switches, each with its own int. Setting
        /// one leaves the other at whatever it held, which is zero on a fresh instance.
        /// </summary>
        public ECRConfigurationSwitches.ActiveInactive WarningBeepFullElectronicJournalAtEnd { get { return (ECRConfigurationSwitches.ActiveInactive)WarningBeepFullElectronicJournalAtEndAsInt; } set { WarningBeepFullElectronicJournalAtEndAsInt = (int)value; } }
        public int WarningBeepFullElectronicJournalAtStartAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive WarningBeepFullElectronicJournalAtStart { get { return (ECRConfigurationSwitches.ActiveInactive)WarningBeepFullElectronicJournalAtStartAsInt; } set { WarningBeepFullElectronicJournalAtStartAsInt = (int)value; } }
        public int ClerkSystemActivityAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive ClerkSystemActivity { get { return (ECRConfigurationSwitches.ActiveInactive)ClerkSystemActivityAsInt; } set { ClerkSystemActivityAsInt = (int)value; } }
        public int ClerkSecurityCodeCompulsoryAsInt { get; set; }
        public ECRConfigurationSwitches.Compulsory ClerkSecurityCodeCompulsory { get { return (ECRConfigurationSwitches.Compulsory)ClerkSecurityCodeCompulsoryAsInt; } set { ClerkSecurityCodeCompulsoryAsInt = (int)value; } }
        public int ClerkLoginEachTransactionAsInt { get; set; }
        public ECRConfigurationSwitches.Compulsory ClerkLoginEachTransaction { get { return (ECRConfigurationSwitches.Compulsory)ClerkLoginEachTransactionAsInt; } set { ClerkLoginEachTransactionAsInt = (int)value; } }
        public int ZeroPriceRegistrationAsint { get; set; }
        public ECRConfigurationSwitches.ActiveInactive ZeroPriceRegistration { get { return (ECRConfigurationSwitches.ActiveInactive)ZeroPriceRegistrationAsint; } set { ZeroPriceRegistrationAsint = (int)value; } }
        public int ForeignCurrencyCalculationModeAsInt { get; set; }
        public ECRConfigurationSwitches.CalculationMode ForeignCurrencyCalculationMode { get { return (ECRConfigurationSwitches.CalculationMode)ForeignCurrencyCalculationModeAsInt; } set { ForeignCurrencyCalculationModeAsInt = (int)value; } }
        public int MultipleReceiptActivityAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive MultipleReceiptActivity { get { return (ECRConfigurationSwitches.ActiveInactive)MultipleReceiptActivityAsInt; } set { MultipleReceiptActivityAsInt = (int)value; } }
        public int OpenOnNoSaleAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive OpenOnNoSale { get { return (ECRConfigurationSwitches.ActiveInactive)OpenOnNoSaleAsInt; } set { OpenOnNoSaleAsInt = (int)value; } }
        public int ZeroSkipOnZ1Z2ReportAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive ZeroSkipOnZ1Z2Report { get { return (ECRConfigurationSwitches.ActiveInactive)ZeroSkipOnZ1Z2ReportAsInt; } set { ZeroSkipOnZ1Z2ReportAsInt = (int)value; } }
        public int PrinterFontSizeAsInt { get; set; }
        public ECRConfigurationSwitches.FontSize PrinterFontSize { get { return (ECRConfigurationSwitches.FontSize)PrinterFontSizeAsInt; } set { PrinterFontSizeAsInt = (int)value; } }
        public int ElectronicJournalPrintModeAsInt { get; set; }
        public ECRConfigurationSwitches.NormalCompressed ElectronicJournalPrintMode { get { return (ECRConfigurationSwitches.NormalCompressed)ElectronicJournalPrintModeAsInt; } set { ElectronicJournalPrintModeAsInt = (int)value; } }
        public int TaxCalculationModeAsInt { get; set; }
        public ECRConfigurationSwitches.TaxCalculationMode TaxCalculationMode { get { return (ECRConfigurationSwitches.TaxCalculationMode)TaxCalculationModeAsInt; } set { TaxCalculationModeAsInt = (int)value; } }
        public int FractionRoundingModeAsInt { get; set; }
        public ECRConfigurationSwitches.FractionRoundingMode FractionRoundingMode { get { return (ECRConfigurationSwitches.FractionRoundingMode)FractionRoundingModeAsInt; } set { FractionRoundingModeAsInt = (int)value; } }
        public int EuropeanRoundingModeAsInt { get; set; }
        public ECRConfigurationSwitches.EuropeanRoundingMode EuropeanRoundingMode { get { return (ECRConfigurationSwitches.EuropeanRoundingMode)EuropeanRoundingModeAsInt; } set { EuropeanRoundingModeAsInt = (int)value; } }
        public int LineDistanceModeAsInt { get; set; }
        public ECRConfigurationSwitches.LineDistanceMode LineDistanceMode { get { return (ECRConfigurationSwitches.LineDistanceMode)LineDistanceModeAsInt; } set { LineDistanceModeAsInt = (int)value; } }
        public int LanguageAsInt { get; set; }
        /// <summary>
        /// This is the only switch typed from the aliased SoftwareSwitches enums rather than
        /// ECRConfigurationSwitches; its int storage works the same way as the others.
        /// </summary>
        public SoftwareSwitches.Language Language { get { return (SoftwareSwitches.Language)LanguageAsInt; } set { LanguageAsInt = (int)value; } }
        public int MemorySharingAsInt { get; set; }
        public ECRConfigurationSwitches.MemorySharing MemorySharing { get { return (ECRConfigurationSwitches.MemorySharing)MemorySharingAsInt; } set { MemorySharingAsInt = (int)value; } }
        public int PowerSaveModeAsInt { get; set; }
        public ECRConfigurationSwitches.PowerSaveMode PowerSaveMode { get { return (ECRConfigurationSwitches.PowerSaveMode)PowerSaveModeAsInt; } set { PowerSaveModeAsInt = (int)value; } }
        public ReceiptPrintOptionsDTO ReceiptPrintOptions { get; set; }
        public int DatePrintActivityAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive DatePrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)DatePrintActivityAsInt; } set { DatePrintActivityAsInt = (int)value; } }
        public int TimePrintActivityAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive TimePrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)TimePrintActivityAsInt; } set { TimePrintActivityAsInt = (int)value; } }
        public int SubtotalWhenSubtotalPressedAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive SubtotalWhenSubtotalPressed { get { return (ECRConfigurationSwitches.ActiveInactive)SubtotalWhenSubtotalPressedAsInt; } set { SubtotalWhenSubtotalPressedAsInt = (int)value; } }
        /// <summary>
        /// In this tax group, the int names do not match their enum properties. TaxSymbolAsInt
        /// backs TaxSymbolOfRideHandSideOfAmount, TaxDetailsPositionAsInt backs
        /// TaxDetailsPrintPosition, TaxSplitPerRateAsInt backs TaxAmountSplitPerRatePrintActivity
        /// and PrintTaxAmountAsInt backs TotalTaxAmountPrintActivity. Pair them by the getter and
        /// setter, not by name.
        /// </summary>
        public int TaxSymbolAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive TaxSymbolOfRideHandSideOfAmount { get { return (ECRConfigurationSwitches.ActiveInactive)TaxSymbolAsInt; } set { TaxSymbolAsInt = (int)value; } }
        public int TaxDetailsPositionAsInt { get; set; }
        public ECRConfigurationSwitches.PrintPosition TaxDetailsPrintPosition { get { return (ECRConfigurationSwitches.PrintPosition)TaxDetailsPositionAsInt; } set { TaxDetailsPositionAsInt = (int)value; } }
        public int TaxSplitPerRateAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive TaxAmountSplitPerRatePrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)TaxSplitPerRateAsInt; } set { TaxSplitPerRateAsInt = (int)value; } }
        public int PrintTaxAmountAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive TotalTaxAmountPrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)PrintTaxAmountAsInt; } set { PrintTaxAmountAsInt = (int)value; } }
        public int TotalTaxableAmountOutOfTaxAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive TotalTaxableAmountOutOfTaxPrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)TotalTaxableAmountOutOfTaxAsInt; } set { TotalTaxableAmountOutOfTaxAsInt = (int)value; } }
        public int NoSalePrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive NoSalePrint { get { return (ECRConfigurationSwitches.ActiveInactive)NoSalePrintAsInt; } set { NoSalePrintAsInt = (int)value; } }
        public int XzReportHeaderPrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive XzReportHeaderPrint { get { return (ECRConfigurationSwitches.ActiveInactive)XzReportHeaderPrintAsInt; } set { XzReportHeaderPrintAsInt = (int)value; } }
        public int ZCounterPrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive ZCounterPrint { get { return (ECRConfigurationSwitches.ActiveInactive)ZCounterPrintAsInt; } set { ZCounterPrintAsInt = (int)value; } }
        public int GtonZReportPrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive GtonZReportPrint { get { return (ECRConfigurationSwitches.ActiveInactive)GtonZReportPrintAsInt; } set { GtonZReportPrintAsInt = (int)value; } }
        public int PaymentMediaCounterOnZReportPrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive PaymentMediaCounterOnZReportPrint { get { return (ECRConfigurationSwitches.ActiveInactive)PaymentMediaCounterOnZReportPrintAsInt; } set { PaymentMediaCounterOnZReportPrintAsInt = (int)value; } }
        public int VoidTotalOnZReportAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive VoidTotalOnZReport { get { return (ECRConfigurationSwitches.ActiveInactive)VoidTotalOnZReportAsInt; } set { VoidTotalOnZReportAsInt = (int)value; } }
        public int RefundTotalOnZReportAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive RefundTotalOnZReport { get { return (ECRConfigurationSwitches.ActiveInactive)RefundTotalOnZReportAsInt; } set { RefundTotalOnZReportAsInt = (int)value; } }
        public int GraphicalHeaderPrintAsInt { get; set; }
        public ECRConfigurationSwitches.ActiveInactive GraphicalHeaderPrint { get { return (ECRConfigurationSwitches.ActiveInactive)GraphicalHeaderPrintAsInt; } set { GraphicalHeaderPrintAsInt = (int)value; } }
        /// <summary>
        /// Tax rates, charge and discount keys, header and footer lines and foreign currencies are
        /// stored exactly as assigned. This class neither sorts, limits nor copies them.
        /// </summary>
        public List<TaxRateDTO> TaxRates { get; set; }
        public ChargeDiscountKeySettingsDTO ChargeDiscountKeySettings { get; set; }
        public List<string> HeaderLines { get; set; }
        public List<string> FooterLines { get; set; }
        public List<ForeignCurrencyDTO> ForeignCurrencys { get; set; }

        /// <summary>
        /// These three enum views have no storage of their own. They read and write the public int
        /// fields at the top of the class, so assigning either the field or the property changes
        /// both. Example: setting TotalTaxableAmountPrintActivity to a member with value 1 leaves
        /// TotalTaxableAmountPrintActivityAsInt at 1.
        /// </summary>
        public ECRConfigurationSwitches.ActiveInactive TaxableAmountSplitPerRatePrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)this.TaxableAmountSplitPerRatePrintActivityAsInt; } set { TaxableAmountSplitPerRatePrintActivityAsInt = (int)value; } }
        public ECRConfigurationSwitches.ActiveInactive TotalTaxableAmountPrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)TotalTaxableAmountPrintActivityAsInt; } set { TotalTaxableAmountPrintActivityAsInt = (int)value; } }
        public ECRConfigurationSwitches.ActiveInactive TaxableAmountOutOfTaxSplitPerRatePrintActivity { get { return (ECRConfigurationSwitches.ActiveInactive)TaxableAmountOutOfTaxSplitPerRatePrintActivityAsInt; } set { TaxableAmountOutOfTaxSplitPerRatePrintActivityAsInt = (int)value; } }

        /// <summary>
        /// Returns ConfigurationName whenever it holds at least one character, and the fixed phrase
        /// otherwise. A null or zero-length name gives the phrase. A name made of one space is
        /// returned as that space, because IsNullOrEmpty does not treat whitespace as empty.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(ConfigurationName))
            {
                return ConfigurationName;
            }
            // The same phrase is returned for both a null and a zero-length name. From the
            // returned text alone, callers cannot tell these apart from a configuration whose name
            // really is this phrase.
            return "no name.";
        }
    }

}
