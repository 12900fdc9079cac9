using System.Collections.Generic;
using MiriRex.DTO.Configuration.System.ForeignCurrencies;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.Enum.SoftwareSwitches;
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// The system options of one register's configuration as the drivers read and write them: the
    /// settings of this namespace, the tax rates, foreign currencies and the print switches.
    /// </summary>
    public class CashregisterSystemConfiguration
    {
        /// <summary>
        /// Nothing here is initialised. References start null, numbers start at 0 and every switch
        /// starts at its enum's zero value, so readers must set or null-check each member they use.
        /// </summary>
        public int RegisterNumber { get; set; }
        public NumberHandlingSettingsDTO NumberHandlingSettings { get; set; }
        public ComPortSettingsDTO ComPortSettings { get; set; }
        public SystemSecurityOptionsDTO SystemSecurityOptions { get; set; }
        public List<PaymentMediaKeySettingDTO> PaymentMediaKeySettings { get; set; }
        public DrawerSettingDTO DrawerSetting { get; set; }
        public List<ZReportCombinationSettingDTO> ZReportCombinationSetting { get; set; }
        public BottleReturnSettingDTO BottleReturnSetting { get; set; }
        public DateTimeFormatSettingDTO DateTimeFormatSetting { get; set; }
        public List<CookingMessageDTO> CookingMessages { get; set; }
        public List<string> EqualPaymentMessages { get; set; }
        public InvoicePrintOptionsDTO InvoicePrintOptions { get; set; }
        public ReportOptionsDTO ReportOptions { get; set; }
        public TrackingOptionsDTO TrackingOptions { get; set; }
        public GeneralSystemOptionsDTO GeneralSystemOptions { get; set; }
        public ReceiptStyleOptionsDTO ReceiptStyleOptions { get; set; }
        public ReceiptPrintOptionsDTO ReceiptPrintOptions { get; set; }
        public FinancialReportPrintOptionDTO FinancialReportPrintOption { get; set; }
        public OrderReceiptPrintOptionsDTO OrderReceiptPrintOptions { get; set; }
        public List<TareKeySettingDTO> TareKeySettings { get; set; }
        /// <summary>
        /// The property is named like its type. Inside this class, the simple name means the
        /// property in expressions and the type in declarations.
        /// </summary>
        public NsKeySettingDTO NsKeySettingDTO { get; set; }
        public ChargeDiscountKeySettingsDTO ChargeDiscountKeySettings { get; set; }
        public TextConfigurationDTO TextConfiguration { get; set; }
        public int GeneralUnitWeight { get; set; }
        public List<HalfPintSettingDTO> HalfPintSettings { get; set; }
        public List<string> HeaderLines { get; set; }
        public List<string> FooterLines { get; set; }
        public TaxConfiguration TaxConfiguration { get; set; }
        public ForeignCurrencyConfiguration ForeignCurrencyConfiguration { get; set; }

        /// <summary>
        /// From here on, each member is one enum switch. ActiveInactive ones toggle a single
        /// feature, so adding a switch means adding a property.
        /// </summary>
        public KitchenPrinterActivity KitchenPrinterActivity { get; set; }
        public JournalActivity JournalActivity { get; set; }
        public ElectronicJournalInputMode ElectronicJournalInputMode { get; set; }
        public NormalCompressed ElectronicJournalPrintMode { get; set; }
        public FontSize PrinterFontSize { get; set; }
        public TaxCalculationMode TaxCalculationMode { get; set; }
        public FractionRoundingMode FractionRoundingMode { get; set; }
        public EuropeanRoundingMode EuropeanRoundingMode { get; set; }
        public LineDistanceMode LineDistanceMode { get; set; }
        public Language Language { get; set; }
        public MemorySharing MemorySharing { get; set; }
        public PowerSaveMode PowerSaveMode { get; set; }
        public PrintPosition TaxDetailsPrintPosition { get; set; }
        public ActiveInactive WarningBeepFullElectronicJournalAtEnd { get; set; }
        public ActiveInactive WarningBeepFullElectronicJournalAtStart { get; set; }
        public ActiveInactive ZeroPriceRegistration { get; set; }
        public ActiveInactive MultipleReceiptActivity { get; set; }
        public ActiveInactive OpenOnNoSale { get; set; }
        public ActiveInactive DatePrintActivity { get; set; }
        public ActiveInactive TimePrintActivity { get; set; }
        public ActiveInactive SubtotalWhenSubtotalPressed { get; set; }
        public ActiveInactive TaxSymbolOfRideHandSideOfAmount { get; set; }
        public ActiveInactive TaxAmountSplitPerRatePrintActivity { get; set; }
        public ActiveInactive TotalTaxAmountPrintActivity { get; set; }
        public ActiveInactive TotalTaxableAmountOutOfTaxPrintActivity { get; set; }
        public ActiveInactive TaxableAmountSplitPerRatePrintActivity { get; set; }
        public ActiveInactive TotalTaxableAmountPrintActivity { get; set; }
        public ActiveInactive TaxableAmountOutOfTaxSplitPerRatePrintActivity { get; set; }
        public ActiveInactive NoSalePrint { get; set; }
        public ActiveInactive XzReportHeaderPrint { get; set; }
        public ActiveInactive ZCounterPrint { get; set; }
        public ActiveInactive GtonZReportPrint { get; set; }
        public ActiveInactive PaymentMediaCounterOnZReportPrint { get; set; }
        public ActiveInactive VoidTotalOnZReport { get; set; }
        public ActiveInactive RefundTotalOnZReport { get; set; }
        public ActiveInactive GraphicalHeaderPrint { get; set; }
        public ActiveInactive ZeroSkipOnZ1Z2Report { get; set; }
        public ActiveInactive ShowVerificationText { get; set; }
        public ActiveInactive TSEBrandingCheck { get; set; }
        public ActiveInactive QRCodePrint { get; set; }
        public ActiveInactive HardwareSerialPrint { get; set; }
        public ActiveInactive PrintHardwareInfoAfterCashpointClosing { get; set; }
    }
}
