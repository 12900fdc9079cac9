/*
 * Holds four order receipt print switches as integers with enum views, plus a copy constructor
 * that clones them.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class OrderReceiptPrintOptionsDTO
    {
        public OrderReceiptPrintOptionsDTO()
        {
            
        }

        /// <summary>
        /// A null source leaves every switch at 0; otherwise all four are copied through their enum
        /// setters.
        /// </summary>
        public OrderReceiptPrintOptionsDTO(OrderReceiptPrintOptionsDTO pOrderReceiptPrintOptions)
        {
            if (pOrderReceiptPrintOptions == null)
            {
                return;
            }

            this.HeaderPrint =   pOrderReceiptPrintOptions.HeaderPrint;
            this.ConsNumber = pOrderReceiptPrintOptions.ConsNumber;
            this.UnitPrice =  pOrderReceiptPrintOptions.UnitPrice;
            this.PluSeperator = pOrderReceiptPrintOptions.PluSeperator;
        }

        /// <summary>
        /// HeaderPrintAsInt is the stored value; the enum property only casts, so an integer
        /// without a named member comes back as an unnamed value.
        /// </summary>
        public int HeaderPrintAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo HeaderPrint
        {
            get { return (ECRConfigurationSwitches.YesNo)this.HeaderPrintAsInt; }
            set { this.HeaderPrintAsInt = (int)value; }
        }

        public int ConsNumberAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo ConsNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ConsNumberAsInt; }
            set { this.ConsNumberAsInt = (int)value; }
        }

        public int UnitPriceAsInt { get; set; }

        /// <summary>
        /// UnitPrice is the only switch here typed as PricePrintType; the other three use YesNo.
        /// </summary>
        public ECRConfigurationSwitches.PricePrintType UnitPrice
        {
            get { return (ECRConfigurationSwitches.PricePrintType) this.UnitPriceAsInt; }
            set { this.UnitPriceAsInt = (int) value; }
        }

        public int PluSeperatorAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo PluSeperator
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PluSeperatorAsInt; }
            set { this.PluSeperatorAsInt = (int)value; }
        }
    }
}
