/*
 * Models one PLU record of a register configuration. Most switches are stored as an integer, with
 * an enum property that only casts to and from it. Some setters raise change notifications through
 * the base class, while the auto-properties never do. Two copy constructors clone another PLU: one
 * can drop the identity, the other re-parents the copy to a given configuration. ToString gives a
 * short label of number and name.
 */
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.Enum;
using System;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration
{
    /// <summary>
    /// Setters with a private backing field call the base class's OnPropertyChanged; the
    /// auto-properties raise nothing.
    /// </summary>
    public class PluDTO : ADTO
    {
        /// <summary>
        /// Backing fields for the notifying properties; writing a field directly skips the
        /// PropertyChanged event.
        /// </summary>
        private int mCondimentGroupID;

        private long mLinkPluNumber1;

        private long mLinkPluNumber2;

        private long mLinkPluNumber3;

        private bool mIsClerkReportPlu;

        private bool mPluChainingSupport;

        private int mOrderCount;

        private long mPluID;

        private string mName;

        private long mDepartmentID;

        /// <summary>
        /// Leaves every value at its default: numbers 0, strings and references null, and each enum
        /// view at whatever its type means by 0.
        /// </summary>
        public PluDTO()
        { }
        
        /// <param name="pPluDTO"></param>
        /// <param name="pCopyID">Whether to copy the PLU number and ID</param>
        public PluDTO(PluDTO pPluDTO, bool pCopyID = true)
        {
            // A null source yields a PLU with all defaults instead of throwing.
            if (pPluDTO == null)
            {
                return;
            }
            // Values are copied through the property setters, so each notifying property raises
            // PropertyChanged for its copied value.
            DepartmentID = pPluDTO.DepartmentID;
            Name = pPluDTO.Name;
            Price = pPluDTO.Price;

            TaxRate = pPluDTO.TaxRate;
            TakeOutTax = pPluDTO.TakeOutTax;
            Scale = pPluDTO.Scale;
            OrderRec = pPluDTO.OrderRec;
            PositiveNegative = pPluDTO.PositiveNegative;
            CondimentGroupID = pPluDTO.CondimentGroupID;
            PreparationOneGroupID = pPluDTO.PreparationOneGroupID;
            PreparationTwoGroupID = pPluDTO.PreparationTwoGroupID;
            LinkPluNumber1 = pPluDTO.LinkPluNumber1;
            LinkPluNumber2 = pPluDTO.LinkPluNumber2;
            LinkPluNumber3 = pPluDTO.LinkPluNumber3;
            IsClerkReportPlu = pPluDTO.IsClerkReportPlu;
            PluChainingSupport = pPluDTO.PluChainingSupport;
            TicketCount = pPluDTO.TicketCount;
            PLUType = pPluDTO.PLUType;
            UnitWeight = pPluDTO.UnitWeight;
            TareTableNumber = pPluDTO.TareTableNumber;
            Tare2Compulsory = pPluDTO.Tare2Compulsory;
            Scale = pPluDTO.Scale;
            Lalo = pPluDTO.Lalo;
            Halo = pPluDTO.Halo;
            BonOutputLocation = pPluDTO.BonOutputLocation;
            BonOutputLocation1280 = pPluDTO.BonOutputLocation1280;
            OrderCount = pPluDTO.OrderCount;

            OrderRec = pPluDTO.OrderRec;
            PluGroupID = pPluDTO.PluGroupID;
            TaxRate = pPluDTO.TaxRate;
            TakeOutTax = pPluDTO.TakeOutTax;
            Price = pPluDTO.Price;
            Price2 = pPluDTO.Price2;
            Price3 = pPluDTO.Price3;
            OpenPreset = pPluDTO.OpenPreset;
            DepartmentID = pPluDTO.DepartmentID;

            // Configuration data stuff:
            BelongsToConfiguration = pPluDTO.BelongsToConfiguration;
            // The owner is copied as a reference, so the original and the copy point at the same
            // configuration object.
            BelongsToConfigurationID = pPluDTO.BelongsToConfigurationID;
            // With pCopyID false, PluID and ID stay 0: the copy carries every other value,
            // including the owner, but no identity of its own.
            if (pCopyID)
            {
                PluID = pPluDTO.PluID;
                ID = pPluDTO.ID;
            }
        }

        /// <summary>
        /// Copies everything including both IDs, then replaces the owner. pOwner must not be null,
        /// because its ID is read.
        /// </summary>
        public PluDTO(PluDTO pPluDTO, ECRPLUConfigurationDTO pOwner) : this(pPluDTO)
        {
            this.BelongsToConfiguration = pOwner;
            this.BelongsToConfigurationID = pOwner.ID;
        }

        #region PositiveNegative

        /// <summary>
        /// The integer is the stored value and the enum only casts, a pattern repeated for each
        /// switch below; an integer without a named member reads back as an unnamed enum value
        /// rather than failing.
        /// </summary>
        public int PositiveNegativeAsInt { get; set; }

        public ECRConfigurationSwitches.PositiveNegative PositiveNegative
        {
            get { return (ECRConfigurationSwitches.PositiveNegative)this.PositiveNegativeAsInt; }
            set { this.PositiveNegativeAsInt = (int)value; }
        }
        #endregion

        /// <summary>
        /// Raises the event on every set, even when the new value equals the old one, since no
        /// comparison is made.
        /// </summary>
        public int CondimentGroupID
        {
            get { return mCondimentGroupID; }
            set
            {
                mCondimentGroupID = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CondimentGroupID"));
            }
        }

        /// <summary>
        /// Both preparation group IDs are plain auto-properties and raise no notification.
        /// </summary>
        public int PreparationTwoGroupID { get; set; }

        public int PreparationOneGroupID { get; set; }

        /// <summary>
        /// The three link numbers are independent longs; each setter notifies under its own
        /// property name.
        /// </summary>
        public long LinkPluNumber1
        {
            get { return mLinkPluNumber1; }
            set
            {
                mLinkPluNumber1 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LinkPluNumber1"));
            }
        }

        public long LinkPluNumber2
        {
            get { return mLinkPluNumber2; }
            set
            {
                mLinkPluNumber2 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LinkPluNumber2"));
            }
        }

        public long LinkPluNumber3
        {
            get { return mLinkPluNumber3; }
            set
            {
                mLinkPluNumber3 = value;
                OnPropertyChanged(new PropertyChangedEventArgs("LinkPluNumber3"));
            }
        }

        public bool IsClerkReportPlu
        {
            get { return mIsClerkReportPlu; }
            set
            {
                mIsClerkReportPlu = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsClerkReportPlu"));
            }
        }

        public bool PluChainingSupport
        {
            get { return mPluChainingSupport; }
            set
            {
                mPluChainingSupport = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PluChainingSupport"));
            }
        }

        /// <summary>
        /// Plain auto-property, unlike OrderCount, so changing it raises no event.
        /// </summary>
        public int TicketCount { get; set; }

        #region PLU Type

        public int PluTypeAsInt { get; set; }

        public ECRConfigurationSwitches.PLUType PLUType
        {
            get { return (ECRConfigurationSwitches.PLUType)this.PluTypeAsInt; }
            set { this.PluTypeAsInt = (int)value; }
        }
        #endregion

        public int UnitWeight { get; set; }

        public int TareTableNumber { get; set; }

        #region Tare 2 compulsory

        public int Tare2CompulsoryAsInt { get; set; }

        public ECRConfigurationSwitches.Compulsory Tare2Compulsory
        {
            get { return (ECRConfigurationSwitches.Compulsory)this.Tare2CompulsoryAsInt; }
            set { this.Tare2CompulsoryAsInt = (int)value; }
        }
        #endregion

        #region Scale

        public int ScaleAsInt { get; set; }

        public ECRConfigurationSwitches.ActiveInactive Scale
        {
            get { return (ECRConfigurationSwitches.ActiveInactive)this.ScaleAsInt; }
            set { this.ScaleAsInt = (int)value; }
        }
        #endregion

        public int LaloAsInt { get; set; }

        /// <summary>
        /// Lalo and Halo share the Halo enum type but have separate integers, so setting one leaves
        /// the other unchanged.
        /// </summary>
        public ECRConfigurationSwitches.Halo Lalo
        {
            get { return (ECRConfigurationSwitches.Halo)this.LaloAsInt; }
            set { this.LaloAsInt = (int)value; }
        }

        public int HaloAsInt { get; set; }

        public ECRConfigurationSwitches.Halo Halo
        {
            get { return (ECRConfigurationSwitches.Halo)this.HaloAsInt; }
            set { this.HaloAsInt = (int)value; }
        }

        /// <summary>
        /// The backing names drop the "Bon" prefix of their enum properties, so anything that maps
        /// fields by name must use OutputLocation1280AsInt and OutputLocationAsInt.
        /// </summary>
        public int OutputLocation1280AsInt { get; set; }

        public ECRConfigurationSwitches.BonOutputLocation1280 BonOutputLocation1280
        {
            get { return (ECRConfigurationSwitches.BonOutputLocation1280)this.OutputLocation1280AsInt; }
            set { this.OutputLocation1280AsInt = (int)value; }
        }

        public int OutputLocationAsInt { get; set; }

        public ECRConfigurationSwitches.BonOutputLocation BonOutputLocation
        {
            get { return (ECRConfigurationSwitches.BonOutputLocation)this.OutputLocationAsInt; }
            set { this.OutputLocationAsInt = (int)value; }
        }

        /// <summary>
        /// Notifies on set, unlike the neighbouring TicketCount.
        /// </summary>
        public int OrderCount
        {
            get { return mOrderCount; }
            set
            {
                mOrderCount = value;
                OnPropertyChanged(new PropertyChangedEventArgs("OrderCount"));
            }
        }

        public int OrderRecAsInt { get; set; }

        public ECRConfigurationSwitches.OrderRec OrderRec
        {
            get { return (ECRConfigurationSwitches.OrderRec)this.OrderRecAsInt; }
            set { this.OrderRecAsInt = (int)value; }
        }

        /// <summary>
        /// Plain auto-property without notification.
        /// </summary>
        public int PluGroupID { get; set; }

        #region TaxRate

        public int TaxRateAsInt { get; set; }

        public ECRConfigurationSwitches.TaxRate TaxRate
        {
            get { return (ECRConfigurationSwitches.TaxRate)this.TaxRateAsInt; }
            set { this.TaxRateAsInt = (int)value; }
        }
        #endregion

        #region Take out tax

        public int TakeOutTaxAsInt { get; set; }

        /// <summary>
        /// Uses the same TaxRate enum as TaxRate but its own integer, so the take-out rate can
        /// differ from the normal one.
        /// </summary>
        public ECRConfigurationSwitches.TaxRate TakeOutTax
        {
            get { return (ECRConfigurationSwitches.TaxRate)this.TakeOutTaxAsInt; }
            set { this.TakeOutTaxAsInt = (int)value; }
        }
        #endregion

        /// <summary>
        /// Three price levels as plain integers, with no range check and no notification.
        /// </summary>
        public int Price { get; set; }

        public int Price2 { get; set; }

        public int Price3 { get; set; }

        #region Open Preset

        public int OpenPresetAsInt { get; set; }

        public ECRConfigurationSwitches.OpenPreset OpenPreset
        {
            get { return (ECRConfigurationSwitches.OpenPreset)this.OpenPresetAsInt; }
            set { this.OpenPresetAsInt = (int)value; }
        }
        #endregion

        /// <summary>
        /// ID is a plain auto-property, while PluID notifies and is the number shown by ToString;
        /// the two are set independently.
        /// </summary>
        public long ID { get; set; }

        public long PluID
        {
            get { return mPluID; }
            set
            {
                mPluID = value;
                OnPropertyChanged(new PropertyChangedEventArgs("PluID"));
            }
        }
        
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        public long DepartmentID
        {
            get { return mDepartmentID; }
            set
            {
                mDepartmentID = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DepartmentID"));
            }
        }

        /// <summary>
        /// Nothing here keeps this equal to BelongsToConfiguration.ID; only the owner constructor
        /// sets both from one object.
        /// </summary>
        public long BelongsToConfigurationID { get; set; }

        public ECRPLUConfigurationDTO BelongsToConfiguration { get; set; }

        public override string ToString()
        {
            // For example, PluID 42 and Name "Cola" give "ID42 (Cola)"; a null Name gives "ID42
            // ()", because string concatenation treats null as empty.
            return "ID" + this.PluID + " (" + this.Name + ")";
        }
    }
}
