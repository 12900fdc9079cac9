using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// Order Receipt Print Options DTO Class
    /// </summary>
    public class OrderReceiptPrintOptionsDTO
    {
        /// <summary>
        /// Constructor Method for OrderReceiptPrintOptionsDTO
        /// </summary>
        public OrderReceiptPrintOptionsDTO() { }

        /// <summary>
        /// Constructor Method for OrderReceiptPrintOptionsDTO
        /// </summary>
        /// <param name="pOrderReceiptPrintOptions"></param>
        public OrderReceiptPrintOptionsDTO(OrderReceiptPrintOptionsDTO pOrderReceiptPrintOptions)
        {
            // A null source leaves all four options at their default integer 0.
            if (pOrderReceiptPrintOptions == null)
            {
                return;
            }
            HeaderPrint = pOrderReceiptPrintOptions.HeaderPrint;
            ConsNumber = pOrderReceiptPrintOptions.ConsNumber;
            UnitPrice = pOrderReceiptPrintOptions.UnitPrice;
            // Every option of this class is copied here; a new one must be added or copies reset
            // it to 0.
            PluSeperator = pOrderReceiptPrintOptions.PluSeperator;
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int HeaderPrintAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for headerprint
        /// </summary>
        public YesNo HeaderPrint
        {
            get { return (YesNo)HeaderPrintAsInt; }
            set { HeaderPrintAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ConsNumberAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for ConsNumber
        /// </summary>
        public YesNo ConsNumber
        {
            get { return (YesNo)ConsNumberAsInt; }
            set { ConsNumberAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int UnitPriceAsInt { get; set; }

        /// <summary>
        /// Holds the Normal / zero_prices_only / no_price option for UnitPrice
        /// </summary>
        public PricePrintType UnitPrice
        {
            // UnitPrice is a PricePrintType here but a YesNo in InvoicePrintOptionsDTO, so the
            // same integer means different things in the two classes.
            get { return (PricePrintType)UnitPriceAsInt; }
            set { UnitPriceAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int PluSeperatorAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for PluSeperator
        /// </summary>
        public YesNo PluSeperator
        {
            get { return (YesNo)PluSeperatorAsInt; }
            set { PluSeperatorAsInt = (int)value; }
        }
    }
}
