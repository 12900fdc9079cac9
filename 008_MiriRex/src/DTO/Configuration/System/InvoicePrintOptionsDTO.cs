using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// Invoice Print Options DTO Class
    /// </summary>
    public class InvoicePrintOptionsDTO
    {
        /// <summary>
        /// Constructor Method for InvoicePrintOptionsDTO
        /// </summary>
        public InvoicePrintOptionsDTO() { }

        /// <summary>
        /// Constructor Method for InvoicePrintOptionsDTO
        /// </summary>
        /// <param name="pDto"></param>
        public InvoicePrintOptionsDTO(InvoicePrintOptionsDTO pDto)
        {
            // A null source gives an object with every print option at its default integer 0.
            if (pDto == null)
            {
                return;
            }
            // The copy goes through the enum properties, which is equivalent to copying each AsInt
            // field one for one.
            Header = pDto.Header;
            Footer = pDto.Footer;
            GraphicalFooter = pDto.GraphicalFooter;
            // The order of these assignments does not matter; each property writes only its own
            // backing integer.
            GraphicalHeader = pDto.GraphicalHeader;
            Date = pDto.Date;
            Time = pDto.Time;
            ClerkName = pDto.ClerkName;
            RegisterNumber = pDto.RegisterNumber;
            ReceiptNumber = pDto.ReceiptNumber;
            GuestNumber = pDto.GuestNumber;
            PluNumber = pDto.PluNumber;
            UnitPrice = pDto.UnitPrice;
            DepartmentGroupName = pDto.DepartmentGroupName;
            DepartmentGroupNameOnProforma = pDto.DepartmentGroupNameOnProforma;
            Offert = pDto.Offert;
            ItemCount = pDto.ItemCount;
            TakeOutMessage = pDto.TakeOutMessage;
            TaxSymbol = pDto.TaxSymbol;
            TaxPrintPosition = pDto.TaxPrintPosition;
            // Every option declared in this class is copied here; a new option needs its own line
            // or copies will reset it to 0.
            TaxPrint = pDto.TaxPrint;
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int HeaderAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo Header
        {
            // The cast does not check the stored integer; a value that YesNo does not name is
            // passed on as is.
            get { return (YesNo)HeaderAsInt; }
            set { HeaderAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int FooterAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo Footer
        {
            get { return (YesNo)FooterAsInt; }
            set { FooterAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int GraphicalHeaderAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo GraphicalHeader
        {
            get { return (YesNo)GraphicalHeaderAsInt; }
            set { GraphicalHeaderAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int GraphicalFooterAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo GraphicalFooter
        {
            get { return (YesNo)GraphicalFooterAsInt; }
            set { GraphicalFooterAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int DateAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo Date
        {
            get { return (YesNo)DateAsInt; }
            set { DateAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TimeAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo Time
        {
            get { return (YesNo)TimeAsInt; }
            set { TimeAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ClerkNameAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo ClerkName
        {
            get { return (YesNo)ClerkNameAsInt; }
            set { ClerkNameAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int RegisterNumberAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo RegisterNumber
        {
            get { return (YesNo)RegisterNumberAsInt; }
            set { RegisterNumberAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ReceiptNumberAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo ReceiptNumber
        {
            get { return (YesNo)ReceiptNumberAsInt; }
            set { ReceiptNumberAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int GuestNumberAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo GuestNumber
        {
            get { return (YesNo)GuestNumberAsInt; }
            set { GuestNumberAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int PluNumberAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo PluNumber
        {
            get { return (YesNo)PluNumberAsInt; }
            set { PluNumberAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int UnitPriceAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo UnitPrice
        {
            get { return (YesNo)UnitPriceAsInt; }
            set { UnitPriceAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int DepartmentGroupNameAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo DepartmentGroupName
        {
            get { return (YesNo)DepartmentGroupNameAsInt; }
            set { DepartmentGroupNameAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int DepartmentGroupNameOnProformaAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo DepartmentGroupNameOnProforma
        {
            get { return (YesNo)DepartmentGroupNameOnProformaAsInt; }
            set { DepartmentGroupNameOnProformaAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int OffertAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo Offert
        {
            get { return (YesNo)OffertAsInt; }
            set { OffertAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ItemCountAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo ItemCount
        {
            get { return (YesNo)ItemCountAsInt; }
            set { ItemCountAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TakeOutMessageAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo TakeOutMessage
        {
            get { return (YesNo)TakeOutMessageAsInt; }
            set { TakeOutMessageAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TaxSymbolAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo TaxSymbol
        {
            get { return (YesNo)TaxSymbolAsInt; }
            set { TaxSymbolAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TaxPrintPositionAsInt { get; set; }


        /// <summary>
        /// Holds the Tax Print Position
        /// </summary>
        public TaxPrintPosition TaxPrintPosition
        {
            // The property has the same name as its enum type, TaxPrintPosition, so inside this
            // class that name resolves to the property unless it is used in a type position such
            // as this cast.
            get { return (TaxPrintPosition)TaxPrintPositionAsInt; }
            set { TaxPrintPositionAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TaxPrintAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo TaxPrint
        {
            get { return (YesNo)TaxPrintAsInt; }
            set { TaxPrintAsInt = (int)value; }
        }
    }
}
