/*
 * Holds the on/off and placement switches for what a receipt prints, each as an enum property
 * whose value lives in a public int property beside it. Reading an enum property casts the stored
 * int to the enum, and writing one casts the enum back to an int, so the number and the enum are
 * two views of one value and changing either changes both. A new instance starts with every int at
 * 0, and the copy constructor is the only member that moves values between instances.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// Apart from the constructors the class has no logic: nothing checks that a stored number
    /// names a defined enum member, and no switch depends on another.
    /// </summary>
    public class ReceiptPrintOptionsDTO
    {
        /// <summary>
        /// Leaves every backing int at 0, so each enum property reads as its enum's value 0 until
        /// it is set.
        /// </summary>
        public ReceiptPrintOptionsDTO() { }

        /// <summary>
        /// Builds an independent copy by reading each enum property from the source and writing it
        /// to the same property here; each write lands in this instance's own backing int, so later
        /// changes to the source do not show up in the copy.
        /// </summary>
        public ReceiptPrintOptionsDTO(ReceiptPrintOptionsDTO pReceiptPrintOptions)
        {
            // A null source is not an error: the new instance keeps its all-zero defaults, exactly
            // as if the parameterless constructor had been used.
            if (pReceiptPrintOptions == null) return;

            // All 21 switches of the class are listed below; a switch added to the class but left
            // out of this list would stay 0 in every copy instead of taking the source's value.
            Header = pReceiptPrintOptions.Header;
            Footer = pReceiptPrintOptions.Footer;
            GraphicalFooter = pReceiptPrintOptions.GraphicalFooter;
            GraphicalHeader = pReceiptPrintOptions.GraphicalHeader;
            Date = pReceiptPrintOptions.Date;
            Time = pReceiptPrintOptions.Time;
            ClerkName = pReceiptPrintOptions.ClerkName;
            RegisterNumber = pReceiptPrintOptions.RegisterNumber;
            ReceiptNumber = pReceiptPrintOptions.ReceiptNumber;
            PluNumber = pReceiptPrintOptions.PluNumber;
            DepartmentGroupName = pReceiptPrintOptions.DepartmentGroupName;
            Offert = pReceiptPrintOptions.Offert;
            ItemCount = pReceiptPrintOptions.ItemCount;
            TakeOutMessage = pReceiptPrintOptions.TakeOutMessage;
            TaxSymbol = pReceiptPrintOptions.TaxSymbol;
            // TaxPrintPosition and ExtraInvoice use their own enums instead of YesNo, so their
            // stored numbers must be read against those enums and not against YesNo.
            TaxPrintPosition = pReceiptPrintOptions.TaxPrintPosition;
            ExtraInvoice = pReceiptPrintOptions.ExtraInvoice;
            PluPrice = pReceiptPrintOptions.PluPrice;
            TaxPrint = pReceiptPrintOptions.TaxPrint;
            HeaderOnTicket = pReceiptPrintOptions.HeaderOnTicket;
            TableNumberOnTicket = pReceiptPrintOptions.TableNumberOnTicket;
        }

        /// <summary>
        /// Backing store for Header: with HeaderAsInt = 1, Header reads as (YesNo)1, and setting
        /// Header writes that member's number back here. Every pair below follows the same pattern.
        /// </summary>
        public int HeaderAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Header
        {
            // The cast does not check range, so a stored number with no matching YesNo member
            // comes back as an unnamed enum value instead of failing.
            get { return (ECRConfigurationSwitches.YesNo)HeaderAsInt; }
            set { HeaderAsInt = (int)value; }
        }

        public int FooterAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Footer
        {
            get { return (ECRConfigurationSwitches.YesNo)FooterAsInt; }
            set { FooterAsInt = (int)value; }
        }

        public int GraphicalHeaderAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo GraphicalHeader
        {
            get { return (ECRConfigurationSwitches.YesNo)GraphicalHeaderAsInt; }
            set { GraphicalHeaderAsInt = (int)value; }
        }

        public int GraphicalFooterAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo GraphicalFooter
        {
            get { return (ECRConfigurationSwitches.YesNo)GraphicalFooterAsInt; }
            set { GraphicalFooterAsInt = (int)value; }
        }

        public int DateAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Date
        {
            get { return (ECRConfigurationSwitches.YesNo)DateAsInt; }
            set { DateAsInt = (int)value; }
        }

        public int TimeAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Time
        {
            get { return (ECRConfigurationSwitches.YesNo)TimeAsInt; }
            set { TimeAsInt = (int)value; }
        }

        public int ClerkNameAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ClerkName
        {
            get { return (ECRConfigurationSwitches.YesNo)ClerkNameAsInt; }
            set { ClerkNameAsInt = (int)value; }
        }

        public int RegisterNumberAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo RegisterNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)RegisterNumberAsInt; }
            set { RegisterNumberAsInt = (int)value; }
        }

        public int ReceiptNumberAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ReceiptNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)ReceiptNumberAsInt; }
            set { ReceiptNumberAsInt = (int)value; }
        }

        public int PluNumberAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PluNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)PluNumberAsInt; }
            set { PluNumberAsInt = (int)value; }
        }

        public int DepartmentGroupNameAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo DepartmentGroupName
        {
            get { return (ECRConfigurationSwitches.YesNo)DepartmentGroupNameAsInt; }
            set { DepartmentGroupNameAsInt = (int)value; }
        }

        public int OffertAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Offert
        {
            get { return (ECRConfigurationSwitches.YesNo)OffertAsInt; }
            set { OffertAsInt = (int)value; }
        }

        public int ItemCountAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo ItemCount
        {
            get { return (ECRConfigurationSwitches.YesNo)ItemCountAsInt; }
            set { ItemCountAsInt = (int)value; }
        }

        public int TakeOutMessageAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo TakeOutMessage
        {
            get { return (ECRConfigurationSwitches.YesNo)TakeOutMessageAsInt; }
            set { TakeOutMessageAsInt = (int)value; }
        }

        public int TaxSymbolAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo TaxSymbol
        {
            get { return (ECRConfigurationSwitches.YesNo)TaxSymbolAsInt; }
            set { TaxSymbolAsInt = (int)value; }
        }

        public int TaxPrintPositionAsInt { get; set; }
        public ECRConfigurationSwitches.TaxPrintPosition TaxPrintPosition
        {
            get { return (ECRConfigurationSwitches.TaxPrintPosition)TaxPrintPositionAsInt; }
            set { TaxPrintPositionAsInt = (int)value; }
        }

        /// <summary>
        /// ExtraInvoice is the only switch here stored as a PrintNotPrint number.
        /// </summary>
        public int ExtraInvoiceAsInt { get; set; }
        public ECRConfigurationSwitches.PrintNotPrint ExtraInvoice
        {
            get { return (ECRConfigurationSwitches.PrintNotPrint)ExtraInvoiceAsInt; }
            set { ExtraInvoiceAsInt = (int)value; }
        }

        public int PluPriceAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo PluPrice
        {
            get { return (ECRConfigurationSwitches.YesNo)PluPriceAsInt; }
            set { PluPriceAsInt = (int)value; }
        }

        public int TaxPrintAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo TaxPrint
        {
            get { return (ECRConfigurationSwitches.YesNo)TaxPrintAsInt; }
            set { TaxPrintAsInt = (int)value; }
        }

        public int HeaderOnTicketAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo HeaderOnTicket
        {
            get { return (ECRConfigurationSwitches.YesNo)HeaderOnTicketAsInt; }
            set { HeaderOnTicketAsInt = (int)value; }
        }

        /// <summary>
        /// TableNumberOnTicket is the last switch both here and in the copy constructor; each of
        /// the 21 switches has exactly one int store and one enum view.
        /// </summary>
        public int TableNumberOnTicketAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo TableNumberOnTicket
        {
            get { return (ECRConfigurationSwitches.YesNo)TableNumberOnTicketAsInt; }
            set { TableNumberOnTicketAsInt = (int)value; }
        }
    }
}
