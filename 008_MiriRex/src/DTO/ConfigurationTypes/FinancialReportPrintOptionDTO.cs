/*
 * Holds fourteen yes/no switches for printing a financial report. Each switch is stored only in a
 * plain int property, and a paired enum property casts to and from that int, so both views always
 * show the same value. The copy constructor copies every switch from another instance. The empty
 * constructor leaves every int at 0.
 */
using MiriRex.Enum;


namespace MiriRex.DTO.ConfigurationTypes
{
    public class FinancialReportPrintOptionDTO
    {
        /// <summary>
        /// Every ...AsInt property keeps its default of 0, so each enum property reads as the YesNo
        /// value whose underlying number is 0.
        /// </summary>
        public FinancialReportPrintOptionDTO()
        {

        }

        /// <summary>
        /// Each assignment goes through an enum setter, which writes the matching int, so the copy
        /// ends with the same stored numbers as its source.
        /// </summary>
        public FinancialReportPrintOptionDTO(FinancialReportPrintOptionDTO pFinancialReportPrintOption)
        {
            // A null source returns early, leaving the instance just as the parameterless
            // constructor would.
            if (pFinancialReportPrintOption == null) return;

            this.Header = pFinancialReportPrintOption.Header;
            this.ZCount = pFinancialReportPrintOption.ZCount;
            this.GrandTotal = pFinancialReportPrintOption.GrandTotal;
            this.NegativeTotal = pFinancialReportPrintOption.NegativeTotal;
            this.Return = pFinancialReportPrintOption.Return;
            this.VoidEC = pFinancialReportPrintOption.VoidEC;
            this.NoSale = pFinancialReportPrintOption.NoSale;
            this.Ration = pFinancialReportPrintOption.Ration;
            this.PluStockQuantity = pFinancialReportPrintOption.PluStockQuantity;
            this.PowerCount = pFinancialReportPrintOption.PowerCount;
            this.ClearCount = pFinancialReportPrintOption.ClearCount;
            this.PriceLevel2 = pFinancialReportPrintOption.PriceLevel2;
            this.PriceLevel3 = pFinancialReportPrintOption.PriceLevel3;
            this.PriceLevelSum = pFinancialReportPrintOption.PriceLevelSum;
        }

        /// <summary>
        /// The int is the only stored state for Header. It can hold a number that names no YesNo
        /// member, and Header then returns that number cast to the enum without any check.
        /// </summary>
        public int HeaderAsInt { get; set; }
        /// <summary>
        /// The getter casts HeaderAsInt to YesNo and the setter stores (int)value, so setting
        /// Header and then reading HeaderAsInt returns the enum's underlying number.
        /// </summary>
        public ECRConfigurationSwitches.YesNo Header
        {
            get { return (ECRConfigurationSwitches.YesNo)this.HeaderAsInt; }
            set { this.HeaderAsInt = (int)value; }
        }

        /// <summary>
        /// Each switch below follows the same pattern as Header: an int holds the value and a YesNo
        /// property of the same name casts it.
        /// </summary>
        public int ZCountAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ZCount
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ZCountAsInt; }
            set { this.ZCountAsInt = (int)value; }
        }

        public int GrandTotalAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo GrandTotal
        {
            get { return (ECRConfigurationSwitches.YesNo)this.GrandTotalAsInt; }
            set { this.GrandTotalAsInt = (int)value; }
        }

        public int NegativeTotalAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo NegativeTotal
        {
            get { return (ECRConfigurationSwitches.YesNo)this.NegativeTotalAsInt; }
            set { this.NegativeTotalAsInt = (int)value; }
        }

        public int ReturnAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Return
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ReturnAsInt; }
            set { this.ReturnAsInt = (int)value; }
        }

        public int VoidECAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo VoidEC
        {
            get { return (ECRConfigurationSwitches.YesNo)this.VoidECAsInt; }
            set { this.VoidECAsInt = (int)value; }
        }

        public int NoSaleAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo NoSale
        {
            get { return (ECRConfigurationSwitches.YesNo)this.NoSaleAsInt; }
            set { this.NoSaleAsInt = (int)value; }
        }

        public int RationAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Ration
        {
            get { return (ECRConfigurationSwitches.YesNo)this.RationAsInt; }
            set { this.RationAsInt = (int)value; }
        }

        /// <summary>
        /// PluStockQuantity uses the same pairing as the other switches. Its value lives only in
        /// PluStockQuantityAsInt.
        /// </summary>
        public int PluStockQuantityAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PluStockQuantity
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PluStockQuantityAsInt; }
            set { this.PluStockQuantityAsInt = (int)value; }
        }

        public int PowerCountAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PowerCount
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PowerCountAsInt; }
            set { this.PowerCountAsInt = (int)value; }
        }

        public int ClearCountAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ClearCount
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ClearCountAsInt; }
            set { this.ClearCountAsInt = (int)value; }
        }

        public int PriceLevel2AsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PriceLevel2
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PriceLevel2AsInt; }
            set { this.PriceLevel2AsInt = (int)value; }
        }

        public int PriceLevel3AsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PriceLevel3
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PriceLevel3AsInt; }
            set { this.PriceLevel3AsInt = (int)value; }
        }

        /// <summary>
        /// PriceLevelSum is the last switch, paired with its int like the rest and copied last by
        /// the copy constructor.
        /// </summary>
        public int PriceLevelSumAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PriceLevelSum
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PriceLevelSumAsInt; }
            set { this.PriceLevelSumAsInt = (int)value; }
        }
    }
}
