using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    /// <summary>
    /// General System Options DTO Class
    /// </summary>
    public class GeneralSystemOptionsDTO
    {
        /// <summary>
        /// Constructor Method for GeneralSystemOptionsDTO
        /// </summary>
        /// <param name="pDto"></param>
        public GeneralSystemOptionsDTO(GeneralSystemOptionsDTO pDto)
        {
            // A null source leaves every option at its default, with each backing integer at 0,
            // instead of throwing.
            if (pDto == null)
            {
                return;
            }
            // Copying through the enum properties writes the same integers into this object's
            // backing fields, so an integer stored in the source that matches no named member is
            // carried across unchanged.
            EjStore = pDto.EjStore;
            EjStoreToSD = pDto.EjStoreToSD;
            MultipleReceipt = pDto.MultipleReceipt;
            ConsNumberUpdate = pDto.ConsNumberUpdate;
            ConsNumberUpOrderRec = pDto.ConsNumberUpOrderRec;
            ConsNumberUpRegistrationOnly = pDto.ConsNumberUpRegistrationOnly;
            ZeroPrice = pDto.ZeroPrice;
            Twice = pDto.Twice;
            StDeco = pDto.StDeco;
            NonAdressNumberLimit = pDto.NonAdressNumberLimit;
            PostTender = pDto.PostTender;
            PluPrintOnOrder = pDto.PluPrintOnOrder;
            OrderOut = pDto.OrderOut;
            OrderRecWoTable = pDto.OrderRecWoTable;
            ScaleWeightType = pDto.ScaleWeightType;
            // ManualWeight and OrderOut are both copied from the source.
            ManualWeight = pDto.ManualWeight;
            TaxSymbolDisplay = pDto.TaxSymbolDisplay;
            PageShift = pDto.PageShift;
            PriceShift = pDto.PriceShift;
            CheckDigit = pDto.CheckDigit;
            KeyTone = pDto.KeyTone;
            LcdDisplay = pDto.LcdDisplay;
            // Any option added to this class needs a line here as well, or copies silently reset
            // it to 0.
            BottleReturn = pDto.BottleReturn;
        }

        /// <summary>
        /// Constructor Method for GeneralSystemOptionsDTO
        /// </summary>
        /// <remarks>
        /// Params      : no params
        /// Description : This is used for serialization purpose.
        /// </remarks>
        public GeneralSystemOptionsDTO()
        {
            //empty constructor
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int EjStoreAsInt { get; set; }

        /// <summary>
        /// Holds the Sales only / All transaction for EJ store
        /// </summary>
        public SalesOnlyAllTransaction EjStore
        {
            // The cast from int never validates the value, so an integer read from the database
            // that is outside SalesOnlyAllTransaction comes back as an unnamed enum value rather
            // than an error.
            get { return (SalesOnlyAllTransaction)EjStoreAsInt; }
            // The enum property and its AsInt twin share one store; setting either one changes
            // what the other returns.
            set { EjStoreAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int EjStoreToSDAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for EJ Store to SD Card
        /// </summary>
        public YesNo EjStoreToSD
        {
            get { return (YesNo)EjStoreToSDAsInt; }
            set { EjStoreToSDAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int MultiRecAsInt { get; set; }

        /// <summary>
        /// Holds the Active / Inactive for Multiple Receipt
        /// </summary>
        public ActiveInactive MultipleReceipt
        {
            get { return (ActiveInactive)MultiRecAsInt; }
            set { MultiRecAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ConsNumberUpdateAsInt { get; set; }

        /// <summary>
        /// Holds the Transaction ticket for cons_number update
        /// </summary>
        public TransactionTicket ConsNumberUpdate
        {
            get { return (TransactionTicket)ConsNumberUpdateAsInt; }
            set { ConsNumberUpdateAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ConsNumberUpRegistrationOnlyAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for Cons Number Update Registration Only
        /// </summary>
        public YesNo ConsNumberUpRegistrationOnly
        {
            get { return (YesNo)ConsNumberUpRegistrationOnlyAsInt; }
            set { ConsNumberUpRegistrationOnlyAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ConsNumberUpOrderRecAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for Cons Number Update Order Rec
        /// </summary>
        public YesNo ConsNumberUpOrderRec
        {
            get { return (YesNo)ConsNumberUpOrderRecAsInt; }
            set { ConsNumberUpOrderRecAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ZeroPriceAsInt { get; set; }

        /// <summary>
        /// Holds the Ok / No option for Zero Price
        /// </summary>
        public OkNo ZeroPrice
        {
            get { return (OkNo)ZeroPriceAsInt; }
            set { ZeroPriceAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TwiceAsInt { get; set; }

        /// <summary>
        /// Holds the Square Meter / Split Price option for Twice
        /// </summary>
        public SquareMeterSplitPrice Twice
        {
            // The backing integer and the property have different names here, so a database column
            // named after Twice must map to TwiceAsInt.
            get { return (SquareMeterSplitPrice)TwiceAsInt; }
            set { TwiceAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int StDecoAsInt { get; set; }

        /// <summary>
        /// Holds the No / Limit / Only Once option for St Deco
        /// </summary>
        public NoLimitOnlyOnce StDeco
        {
            get { return (NoLimitOnlyOnce)StDecoAsInt; }
            set { StDecoAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int NonAdressNumberLimitAsInt { get; set; }

        /// <summary>
        /// Holds the — / LIMIT / ONLY ONCE option for Non-Addresss Number Limit
        /// </summary>
        public NoLimitOnlyOnce NonAdressNumberLimit
        {
            // This uses the same NoLimitOnlyOnce enum as StDeco, so the two can be compared
            // directly, but each keeps its own backing integer.
            get { return (NoLimitOnlyOnce)NonAdressNumberLimitAsInt; }
            set { NonAdressNumberLimitAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int PostTenderAsInt { get; set; }

        /// <summary>
        /// Holds the Active / Inactive option for PostTender
        /// </summary>
        public ActiveInactive PostTender
        {
            get { return (ActiveInactive)PostTenderAsInt; }
            set { PostTenderAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ITMODRTypeAsInt { get; set; }

        /// <summary>
        /// Holds the Each / Mixed option for PLU Print On Order
        /// </summary>
        public EachMixed PluPrintOnOrder
        {
            // The backing integer is named ITMODRTypeAsInt, not PluPrintOnOrderAsInt; any mapping
            // by name must use that name.
            get { return (EachMixed)ITMODRTypeAsInt; }
            set { ITMODRTypeAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int OrderOutAsInt { get; set; }

        /// <summary>
        /// Holds the Real Time / Transaction End option for Order Out
        /// </summary>
        public RealTimeTransactionEnd OrderOut
        {
            // This value is copied by the copy constructor.
            get { return (RealTimeTransactionEnd)OrderOutAsInt; }
            set { OrderOutAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int OrderRecWoTableAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for OrderRecWoTable
        /// </summary>
        public YesNo OrderRecWoTable
        {
            get { return (YesNo)OrderRecWoTableAsInt; }
            set { OrderRecWoTableAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ScaleWeightTypeAsInt { get; set; }

        /// <summary>
        /// Holds the Unit Weight option for ScaleWeightType
        /// </summary>
        public UnitWeight ScaleWeightType
        {
            // UnitWeight is read straight from the stored integer; 0 gives whatever member of
            // UnitWeight has the value 0.
            get { return (UnitWeight)ScaleWeightTypeAsInt; }
            set { ScaleWeightTypeAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int ManualWeightAsInt { get; set; }

        /// <summary>
        /// Holds the Ok / No option for Manual Weight
        /// </summary>
        public OkNo ManualWeight
        {
            get { return (OkNo)ManualWeightAsInt; }
            set { ManualWeightAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int TaxSymbolDisplayAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for Tax Symbol Display
        /// </summary>
        public YesNo TaxSymbolDisplay
        {
            get { return (YesNo)TaxSymbolDisplayAsInt; }
            set { TaxSymbolDisplayAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int PageShiftAsInt { get; set; }

        /// <summary>
        /// Holds the Shift Type option for PageShift
        /// </summary>
        public ShiftType PageShift
        {
            // PageShift and PriceShift share the ShiftType enum but are stored separately.
            get { return (ShiftType)PageShiftAsInt; }
            set { PageShiftAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int PriceShiftAsInt { get; set; }

        /// <summary>
        /// Holds the Shift Type option for PriceShift
        /// </summary>
        public ShiftType PriceShift
        {
            get { return (ShiftType)PriceShiftAsInt; }
            set { PriceShiftAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int CheckDigitAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option for CheckDigit
        /// </summary>
        public YesNo CheckDigit
        {
            get { return (YesNo)CheckDigitAsInt; }
            set { CheckDigitAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int KeyToneAsInt { get; set; }

        /// <summary>
        /// Holds the Sound / No Sound option for KeyTone
        /// </summary>
        public SoundNoSound KeyTone
        {
            get { return (SoundNoSound)KeyToneAsInt; }
            set { KeyToneAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int LcdDisplayAsInt { get; set; }

        /// <summary>
        /// Holds the Normal / Reversed option for Lcd Display
        /// </summary>
        public NormalReversed LcdDisplay
        {
            get { return (NormalReversed)LcdDisplayAsInt; }
            set { LcdDisplayAsInt = (int)value; }
        }

        /// <summary>
        ///     Propert is used to save Enum value as integer in database.
        /// </summary>
        public int BottleReturnAsInt { get; set; }

        /// <summary>
        /// Holds the Yes / No option
        /// </summary>
        public YesNo BottleReturn
        {
            get { return (YesNo)BottleReturnAsInt; }
            set { BottleReturnAsInt = (int)value; }
        }
    }
}
