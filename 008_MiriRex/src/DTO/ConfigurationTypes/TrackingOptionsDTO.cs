using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// DTO for the TrackingOptions Functional option
    /// </summary>
    public class TrackingOptionsDTO
    {
        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public TrackingOptionsDTO()
        {


        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="pDto">the object to be copied</param>

        public TrackingOptionsDTO(TrackingOptionsDTO pDto)
        {
            // A null source returns a default object in which every switch is stored as 0.
            if (pDto == null)
            {
                return;
            }
            // TableAutoInc is assigned twice in this constructor; the second assignment writes the
            // same value again.
            TableAutoInc = pDto.TableAutoInc;
            TableNumberCompulsory = pDto.TableNumberCompulsory;
            GuestNumberCompulsory = pDto.GuestNumberCompulsory;
            SecondTableCompulsory = pDto.SecondTableCompulsory;
            // NbReceiptPrint is copied like the other switches.
            NbReceiptPrint = pDto.NbReceiptPrint;
            PayChange = pDto.PayChange;

            TableAutoInc = pDto.TableAutoInc;
            // Assignments go through the enum properties and so update the AsInt integers that
            // hold the state.
            TableNumberResetAfterZ = pDto.TableNumberResetAfterZ;
            Exclusive = pDto.Exclusive;
            InvoicePrint = pDto.InvoicePrint;
            // InvoiceTiming and InvoiceFormat are held as ManualAuto and DetailTotal integers; the
            // cast does no range check in either direction.
            InvoiceTiming = pDto.InvoiceTiming;
            InvoiceFormat = pDto.InvoiceFormat;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Table NumberCompulsoryAsInt
        /// </summary>
        public int TableNumberCompulsoryAsInt { get; set; }

        /// <summary>
        /// Table Number Compulsory ? - Yes or No
        /// </summary>
        public ECRConfigurationSwitches.YesNo TableNumberCompulsory
        {
            // Reading yields whatever enum value the stored integer casts to, including numbers
            // that match no YesNo member.
            get { return (ECRConfigurationSwitches.YesNo)TableNumberCompulsoryAsInt; }
            set { TableNumberCompulsoryAsInt = (int)value; }
        }

        /// <summary>
        /// GuestNumberCompulosoryAsInt
        /// </summary>
        public int GuestNumberCompulsoryAsInt { get; set; }

        /// <summary>
        /// Guest Number Compulsory
        /// </summary>
        public ECRConfigurationSwitches.YesNo GuestNumberCompulsory
        {
            get { return (ECRConfigurationSwitches.YesNo)GuestNumberCompulsoryAsInt; }
            set { GuestNumberCompulsoryAsInt = (int)value; }
        }
        /// <summary>
        /// SecondTableCompulosoryAsInt
        /// </summary>
        public int SecondTableCompulsoryAsInt { get; set; }

        /// <summary>
        /// Second Table Compulsory
        /// </summary>
        public ECRConfigurationSwitches.YesNo SecondTableCompulsory
        {
            get { return (ECRConfigurationSwitches.YesNo)SecondTableCompulsoryAsInt; }
            set { SecondTableCompulsoryAsInt = (int)value; }
        }

        /// <summary>
        /// PayChangeAsInt
        /// </summary>
        public int PayChangeAsInt { get; set; }

        /// <summary>
        /// PayChange
        /// </summary>
        public ECRConfigurationSwitches.YesNo PayChange
        {
            get { return (ECRConfigurationSwitches.YesNo)PayChangeAsInt; }
            set { PayChangeAsInt = (int)value; }
        }

        /// <summary>
        /// TableAutoIncAsInt
        /// </summary>
        public int TableAutoIncAsInt { get; set; }

        /// <summary>
        /// Table Auto Increment ? - Yes or No
        /// </summary>
        public ECRConfigurationSwitches.YesNo TableAutoInc
        {
            get { return (ECRConfigurationSwitches.YesNo)TableAutoIncAsInt; }
            set { TableAutoIncAsInt = (int)value; }
        }

        /// <summary>
        /// TableNumberResetAfterZAsInt
        /// </summary>
        public int TableNumberResetAfterZAsInt { get; set; }

        /// <summary>
        /// Table Number Reset After Z - Yes or No
        /// </summary>
        public ECRConfigurationSwitches.YesNo TableNumberResetAfterZ
        {
            get { return (ECRConfigurationSwitches.YesNo)TableNumberResetAfterZAsInt; }
            set { TableNumberResetAfterZAsInt = (int)value; }
        }

        /// <summary>
        /// ExclusiveAsInt
        /// </summary>
        public int ExclusiveAsInt { get; set; }

        /// <summary>
        /// Exclusive
        /// </summary>
        public ECRConfigurationSwitches.YesNo Exclusive
        {
            get { return (ECRConfigurationSwitches.YesNo)ExclusiveAsInt; }
            set { ExclusiveAsInt = (int)value; }
        }

        /// <summary>
        /// NbReceiptPrintAsInt is the storage behind NbReceiptPrint and follows the same integer
        /// pattern as the other switches.
        /// </summary>
        public int NbReceiptPrintAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo NbReceiptPrint
        {
            get { return (ECRConfigurationSwitches.YesNo)NbReceiptPrintAsInt; }
            set { NbReceiptPrintAsInt = (int)value; }
        }

        /// <summary>
        /// InvoicePrintAsInt
        /// </summary>
        public int InvoicePrintAsInt { get; set; }

        /// <summary>
        /// Internal Or External Invoice Printing
        /// </summary>
        public ECRConfigurationSwitches.InternalExternal InvoicePrint
        {
            // InternalExternal is a different enum from the NormalCompressed InvoicePrint in
            // ReceiptStyleOptionsDTO, even though the names are the same.
            get { return (ECRConfigurationSwitches.InternalExternal)InvoicePrintAsInt; }
            set { InvoicePrintAsInt = (int)value; }
        }

        /// <summary>
        /// Invoice TimingAsInt
        /// </summary>
        public int InvoiceTimingAsInt { get; set; }

        /// <summary>
        /// Manual or Auto Invoice Printing
        /// </summary>
        public ECRConfigurationSwitches.ManualAuto InvoiceTiming
        {
            get { return (ECRConfigurationSwitches.ManualAuto)InvoiceTimingAsInt; }
            set { InvoiceTimingAsInt = (int)value; }
        }

        /// <summary>
        /// InvoiceFormatASInt
        /// </summary>
        public int InvoiceFormatAsInt { get; set; }

        /// <summary>
        /// Detailed or Total Invoice Format
        /// </summary>
        public ECRConfigurationSwitches.DetailTotal InvoiceFormat
        {
            get { return (ECRConfigurationSwitches.DetailTotal)InvoiceFormatAsInt; }
            set { InvoiceFormatAsInt = (int)value; }
        }
        #endregion
    }
}
