/*
 * Holds receipt print switches, each an integer field with an enum property that casts to and from
 * it, and a copy constructor that clones them all. Nineteen switches use YesNo; ExtraInvoice uses
 * PrintNotPrint and TaxPrintPosition its own type. A new instance has every integer at 0, so each
 * switch reads as whatever 0 means in its enum.
 */
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ReceiptPrintOptionsDTO
    {
        public ReceiptPrintOptionsDTO()
        {
            
        }

        /// <summary>
        /// A null source returns early with all defaults instead of throwing.
        /// </summary>
        public ReceiptPrintOptionsDTO(ReceiptPrintOptionsDTO pReceiptPrintOptions)
        {
            if (pReceiptPrintOptions == null)
            {
                return;
            }

            // All 21 switches are copied through their enum setters, each of which writes the
            // matching integer. The order differs from the declaration order, which is harmless
            // because no setter reads another field. A switch added later needs its own line here,
            // or copies will keep 0 for it.
            this.Header = pReceiptPrintOptions.Header;
            this.Footer = pReceiptPrintOptions.Footer;
            this.GraphicalFooter = pReceiptPrintOptions.GraphicalFooter;
            this.GraphicalHeader = pReceiptPrintOptions.GraphicalHeader;
            this.Date = pReceiptPrintOptions.Date;
            this.Time = pReceiptPrintOptions.Time;
            this.ClerkName = pReceiptPrintOptions.ClerkName;
            this.RegisterNumber = pReceiptPrintOptions.RegisterNumber;
            this.ReceiptNumber = pReceiptPrintOptions.ReceiptNumber;
            this.PluNumber = pReceiptPrintOptions.PluNumber;
            this.DepartmentGroupName = pReceiptPrintOptions.DepartmentGroupName;
            this.Offert = pReceiptPrintOptions.Offert;
            this.ItemCount = pReceiptPrintOptions.ItemCount;
            this.TakeOutMessage = pReceiptPrintOptions.TakeOutMessage;
            this.TaxSymbol = pReceiptPrintOptions.TaxSymbol;
            this.TaxPrintPosition = pReceiptPrintOptions.TaxPrintPosition;
            this.ExtraInvoice = pReceiptPrintOptions.ExtraInvoice;
            this.PluPrice = pReceiptPrintOptions.PluPrice;
            this.TaxPrint = pReceiptPrintOptions.TaxPrint;
            this.HeaderOnTicket = pReceiptPrintOptions.HeaderOnTicket;
            this.TableNumberOnTicket = pReceiptPrintOptions.TableNumberOnTicket;
        }

        /// <summary>
        /// HeaderAsInt is the stored value; Header only casts, so integers without a named member
        /// read back as unnamed YesNo values rather than failing.
        /// </summary>
        public int HeaderAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Header
        {
            get { return (ECRConfigurationSwitches.YesNo) this.HeaderAsInt; }
            set { this.HeaderAsInt = (int) value; }
        }

        public int FooterAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Footer
        {
            get { return (ECRConfigurationSwitches.YesNo)this.FooterAsInt; }
            set { this.FooterAsInt = (int)value; }
        }

        /// <summary>
        /// The graphical header and footer are separate from Header and Footer; each has its own
        /// integer, so changing one leaves the others as they were.
        /// </summary>
        public int GraphicalHeaderAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo GraphicalHeader
        {
            get { return (ECRConfigurationSwitches.YesNo)this.GraphicalHeaderAsInt; }
            set { this.GraphicalHeaderAsInt = (int)value; }
        }

        public int GraphicalFooterAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo GraphicalFooter
        {
            get { return (ECRConfigurationSwitches.YesNo)this.GraphicalFooterAsInt; }
            set { this.GraphicalFooterAsInt = (int)value; }
        }

        /// <summary>
        /// Date and Time are independent switches with separate integers; either can be set without
        /// the other.
        /// </summary>
        public int DateAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Date
        {
            get { return (ECRConfigurationSwitches.YesNo)this.DateAsInt; }
            set { this.DateAsInt = (int)value; }
        }

        public int TimeAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Time
        {
            get { return (ECRConfigurationSwitches.YesNo)this.TimeAsInt; }
            set { this.TimeAsInt = (int)value; }
        }

        /// <summary>
        /// Each of these YesNo switches sits in its own integer; no property here reads or enforces
        /// any combination of them.
        /// </summary>
        public int ClerkNameAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo ClerkName
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ClerkNameAsInt; }
            set { this.ClerkNameAsInt = (int)value; }
        }

        public int RegisterNumberAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo RegisterNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)this.RegisterNumberAsInt; }
            set { this.RegisterNumberAsInt = (int)value; }
        }

        public int ReceiptNumberAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo ReceiptNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ReceiptNumberAsInt; }
            set { this.ReceiptNumberAsInt = (int)value; }
        }

        public int PluNumberAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo PluNumber
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PluNumberAsInt; }
            set { this.PluNumberAsInt = (int)value; }
        }

        public int DepartmentGroupNameAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo DepartmentGroupName
        {
            get { return (ECRConfigurationSwitches.YesNo)this.DepartmentGroupNameAsInt; }
            set { this.DepartmentGroupNameAsInt = (int)value; }
        }

        /// <summary>
        /// Offert is used under this name in the copy constructor and as the prefix of its integer
        /// field.
        /// </summary>
        public int OffertAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Offert
        {
            get { return (ECRConfigurationSwitches.YesNo)this.OffertAsInt; }
            set { this.OffertAsInt = (int)value; }
        }

        public int ItemCountAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo ItemCount
        {
            get { return (ECRConfigurationSwitches.YesNo)this.ItemCountAsInt; }
            set { this.ItemCountAsInt = (int)value; }
        }

        public int TakeOutMessageAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo TakeOutMessage
        {
            get { return (ECRConfigurationSwitches.YesNo)this.TakeOutMessageAsInt; }
            set { this.TakeOutMessageAsInt = (int)value; }
        }

        /// <summary>
        /// TaxSymbol, TaxPrintPosition and TaxPrint are three separate switches; nothing here makes
        /// the position depend on whether TaxPrint is set.
        /// </summary>
        public int TaxSymbolAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo TaxSymbol
        {
            get { return (ECRConfigurationSwitches.YesNo)this.TaxSymbolAsInt; }
            set { this.TaxSymbolAsInt = (int)value; }
        }

        public int TaxPrintPositionAsInt { get; set; }

        /// <summary>
        /// One of only two switches not typed YesNo, so its integer follows the values of the
        /// TaxPrintPosition enum.
        /// </summary>
        public ECRConfigurationSwitches.TaxPrintPosition TaxPrintPosition
        {
            get { return (ECRConfigurationSwitches.TaxPrintPosition)this.TaxPrintPositionAsInt; }
            set { this.TaxPrintPositionAsInt = (int)value; }
        }

        public int ExtraInvoiceAsInt { get; set; }

        /// <summary>
        /// Uses PrintNotPrint like the Receipt switch of NsKeySettingDTO, rather than the YesNo of
        /// its neighbours here.
        /// </summary>
        public ECRConfigurationSwitches.PrintNotPrint ExtraInvoice
        {
            get { return (ECRConfigurationSwitches.PrintNotPrint)this.ExtraInvoiceAsInt; }
            set { this.ExtraInvoiceAsInt = (int)value; }
        }

        public int PluPriceAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo PluPrice
        {
            get { return (ECRConfigurationSwitches.YesNo)this.PluPriceAsInt; }
            set { this.PluPriceAsInt = (int)value; }
        }

        public int TaxPrintAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo TaxPrint
        {
            get { return (ECRConfigurationSwitches.YesNo)this.TaxPrintAsInt; }
            set { this.TaxPrintAsInt = (int)value; }
        }

        /// <summary>
        /// HeaderOnTicket and TableNumberOnTicket are kept apart from the Header switch; setting
        /// Header does not change them.
        /// </summary>
        public int HeaderOnTicketAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo HeaderOnTicket
        {
            get { return (ECRConfigurationSwitches.YesNo)this.HeaderOnTicketAsInt; }
            set { this.HeaderOnTicketAsInt = (int)value; }
        }

        public int TableNumberOnTicketAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo TableNumberOnTicket
        {
            get { return (ECRConfigurationSwitches.YesNo)this.TableNumberOnTicketAsInt; }
            set { this.TableNumberOnTicketAsInt = (int)value; }
        }
    }
}
