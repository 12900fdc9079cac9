namespace MiriRex.DTO.Configuration.System
{
    #region Using Directives

    using static MiriRex.Enum.ECRConfigurationSwitches;

    #endregion Using Directives

    /// <summary> The Tracking Options DTO class. </summary>
    public class TrackingOptionsDTO
    {
        #region Public Constructors

        /// <summary> Initializes a new instance of the <see cref="TrackingOptionsDTO"/> class. </summary>
        public TrackingOptionsDTO()
        {
        }

        /// <summary> Initializes a new instance of the <see cref="TrackingOptionsDTO"/> class. </summary>
        /// <param name="pDto"> The <see cref="TrackingOptionsDTO"/>. </param>
        public TrackingOptionsDTO(TrackingOptionsDTO pDto)
        {
            // A null source leaves every setting at its default, so every backing integer stays 0
            // and each choice reads as whatever its enum member with value 0 is.
            if (pDto == null)
            {
                return;
            }

            // Copying through the enum properties writes each backing integer, so the copy keeps
            // the same stored numbers as the source, including numbers that match no named choice.
            TableAutoInc = pDto.TableAutoInc;
            TableNumberCompulsory = pDto.TableNumberCompulsory;
            GuestNumberCompulsory = pDto.GuestNumberCompulsory;
            SecondTableCompulsory = pDto.SecondTableCompulsory;
            PayChange = pDto.PayChange;
            NbReceiptPrint = pDto.NbReceiptPrint;
            TableNumberResetAfterZ = pDto.TableNumberResetAfterZ;
            Exclusive = pDto.Exclusive;
            InvoicePrint = pDto.InvoicePrint;
            InvoiceTiming = pDto.InvoiceTiming;
            InvoiceFormat = pDto.InvoiceFormat;
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary> Gets or sets the Table Number Compulsory as an integer. </summary>
        public int TableNumberCompulsoryAsInt { get; set; }

        /// <summary> Gets or sets the Table number compulsory. </summary>
        public YesNo TableNumberCompulsory
        {
            get
            {
                // The cast does not check the value, so a stored number outside YesNo comes back
                // as an unnamed YesNo value rather than failing.
                return (YesNo)this.TableNumberCompulsoryAsInt;
            }

            set
            {
                // The integer is the only storage; this property and TableNumberCompulsoryAsInt
                // always read and write the same value.
                this.TableNumberCompulsoryAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the Guest Number Compulsory as an integer. </summary>
        public int GuestNumberCompulsoryAsInt { get; set; }

        /// <summary> Gets or sets the GuestNumberCompulsory flag. </summary>
        public YesNo GuestNumberCompulsory
        {
            get
            {
                return (YesNo)this.GuestNumberCompulsoryAsInt;
            }

            set
            {
                this.GuestNumberCompulsoryAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the SecondTableCompulsory as an integer. </summary>
        public int SecondTableCompulsoryAsInt { get; set; }

        /// <summary> Gets or sets the Second Table Compulsory. </summary>
        public YesNo SecondTableCompulsory
        {
            get
            {
                return (YesNo)this.SecondTableCompulsoryAsInt;
            }

            set
            {
                // Both members share one stored value, so setting either one at any time replaces
                // what the other returns.
                this.SecondTableCompulsoryAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the PayChange as an integer. </summary>
        public int PayChangeAsInt { get; set; }

        /// <summary> Gets or sets the PayChange flag. </summary>
        public YesNo PayChange
        {
            get
            {
                return (YesNo)this.PayChangeAsInt;
            }

            set
            {
                this.PayChangeAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the TableAutoInc as an integer. </summary>
        public int TableAutoIncAsInt { get; set; }

        /// <summary> Gets or sets the TableAutoInc flag. </summary>
        public YesNo TableAutoInc
        {
            get
            {
                return (YesNo)this.TableAutoIncAsInt;
            }

            set
            {
                this.TableAutoIncAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the TableNumberResetAfterZ as an integer. </summary>
        public int TableNumberResetAfterZAsInt { get; set; }

        /// <summary> Gets or sets the Table Number Reset After Z flag. </summary>
        public YesNo TableNumberResetAfterZ
        {
            get
            {
                return (YesNo)this.TableNumberResetAfterZAsInt;
            }

            set
            {
                this.TableNumberResetAfterZAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the Exclusive as an integer. </summary>
        public int ExclusiveAsInt { get; set; }

        /// <summary> Gets or sets the Exclusive flag. </summary>
        public YesNo Exclusive
        {
            get
            {
                return (YesNo)this.ExclusiveAsInt;
            }

            set
            {
                this.ExclusiveAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the receipt print flag as an integer. </summary>
        public int NbReceiptPrintAsInt { get; set; }

        /// <summary> Gets or sets the receipt print flag. </summary>
        public YesNo NbReceiptPrint
        {
            get
            {
                // Although the name suggests a count, this setting is read and written as a YesNo
                // choice, so only the enum's numbers round-trip to a named value.
                return (YesNo)this.NbReceiptPrintAsInt;
            }

            set
            {
                this.NbReceiptPrintAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the InvoicePrint as an integer. </summary>
        public int InvoicePrintAsInt { get; set; }

        /// <summary> Gets or sets the Invoice Print flag. </summary>
        public InternalExternal InvoicePrint
        {
            get
            {
                // Any integer stored in InvoicePrintAsInt is returned as an InternalExternal value
                // without range checking.
                return (InternalExternal)this.InvoicePrintAsInt;
            }

            set
            {
                this.InvoicePrintAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the InvoiceTiming as an integer. </summary>
        public int InvoiceTimingAsInt { get; set; }

        /// <summary> Gets or sets the InvoiceTiming flag. </summary>
        public ManualAuto InvoiceTiming
        {
            get
            {
                return (ManualAuto)this.InvoiceTimingAsInt;
            }

            set
            {
                // Writing the choice stores its underlying enum number, so reordering or
                // renumbering ManualAuto members changes the meaning of numbers already stored.
                this.InvoiceTimingAsInt = (int)value;
            }
        }

        /// <summary> Gets or sets the InvoiceFormat as an integer. </summary>
        public int InvoiceFormatAsInt { get; set; }

        /// <summary> Gets or sets the InvoiceFormat flag. </summary>
        public DetailTotal InvoiceFormat
        {
            get
            {
                // A stored number that matches no DetailTotal member is passed through unchanged,
                // so callers comparing against named members will match none of them.
                return (DetailTotal)this.InvoiceFormatAsInt;
            }

            set
            {
                this.InvoiceFormatAsInt = (int)value;
            }
        }

        #endregion Public Properties
    }
}
