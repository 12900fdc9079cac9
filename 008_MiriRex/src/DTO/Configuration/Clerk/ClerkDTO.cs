/*
 * Holds one clerk's register settings as a plain data object. Each switch is kept twice: an int
 * "AsInt" auto-property holds the value, and an enum-typed property of the same base name casts to
 * and from it. A value set through either one is seen through the other. The copy constructor
 * rebuilds a clerk from another instance field by field. The second constructor runs that copy and
 * then attaches the parent configuration object. Only Name and Pin raise PropertyChanged; changes
 * to the switches, Rate and the IDs raise no event.
 */
using MiriRex.Enum;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration.Clerk
{
    public class ClerkDTO : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for Name; setting it through the property raises a change notification for
        /// "Name".
        /// </summary>
        private string mName;
        /// <summary>
        /// Backing store for Pin; setting it through the property raises a change notification for
        /// "Pin".
        /// </summary>
        private string mPin;

        /// <summary>
        /// Leaves every switch at 0 and Name, Pin and BelongsToConfiguration at null.
        /// </summary>
        public ClerkDTO()
        {
        }

        /// <summary>
        /// Copies every value but BelongsToConfiguration, which stays null unless the two-argument
        /// constructor sets it. A null argument throws a NullReferenceException at the first read.
        /// </summary>
        public ClerkDTO(ClerkDTO pClerkDTO)
        {
            ClerkID = pClerkDTO.ClerkID;
            // Goes through the Name setter, but the new object has no subscribers yet, so nothing
            // is notified.
            Name = pClerkDTO.Name;
            ClerkType = pClerkDTO.ClerkType;
            Pin = pClerkDTO.Pin;
            ID = pClerkDTO.ID;
            Rate = pClerkDTO.Rate;
            Halo = pClerkDTO.Halo;
            Lalo = pClerkDTO.Lalo;
            PlusMinusOne = pClerkDTO.PlusMinusOne;
            PlusMinusTwo = pClerkDTO.PlusMinusTwo;
            ConditionClear = pClerkDTO.ConditionClear;
            Void = pClerkDTO.Void;
            NegativeEntry = pClerkDTO.NegativeEntry;
            TaxExemption = pClerkDTO.TaxExemption;
            Po = pClerkDTO.Po;
            ExtraInvoice = pClerkDTO.ExtraInvoice;
            AllVoid = pClerkDTO.AllVoid;
            NegativeTotal = pClerkDTO.NegativeTotal;
            Return = pClerkDTO.Return;
            PercentOne = pClerkDTO.PercentOne;
            PercentTwo = pClerkDTO.PercentTwo;
            ClerkType2 = pClerkDTO.ClerkType2;
            // Only the parent's ID is copied here, not the parent object itself.
            BelongsToConfigurationID = pClerkDTO.BelongsToConfigurationID;
        }

        /// <summary>
        /// Runs the full copy first through this(pClerkDTO), then links the copy to the given
        /// configuration object.
        /// </summary>
        public ClerkDTO(ClerkDTO pClerkDTO, ECRClerkConfiguration pBelongsToConfiguration)
            : this(pClerkDTO)
        {
            BelongsToConfiguration = pBelongsToConfiguration;
        }

        /// <summary>
        /// Raw stored value of the NegativeTotal switch; the enum property below reads and writes
        /// this same int.
        /// </summary>
        public int NegativeTotalAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk NegativeTotal
        {
            get
            {
                // An enum cast from int does no range check. If NegativeTotalAsInt holds 7 and
                // OkNotOk has no member 7, the getter still returns (OkNotOk)7, and setting that
                // back stores 7 again.
                return (ECRConfigurationSwitches.OkNotOk)NegativeTotalAsInt;
            }

            set
            {
                // Writes only the int, so NegativeTotal and NegativeTotalAsInt can never disagree.
                NegativeTotalAsInt = (int)value;
            }
        }

        public int AllVoidAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk AllVoid
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)AllVoidAsInt;
            }

            set
            {
                AllVoidAsInt = (int)value;
            }
        }

        public int ExtraInvoiceAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk ExtraInvoice
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)ExtraInvoiceAsInt;
            }

            set
            {
                ExtraInvoiceAsInt = (int)value;
            }
        }

        public int PoAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk Po
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)PoAsInt;
            }

            set
            {
                PoAsInt = (int)value;
            }
        }

        public int TaxExemptionAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk TaxExemption
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)TaxExemptionAsInt;
            }

            set
            {
                TaxExemptionAsInt = (int)value;
            }
        }

        public int NegativeEntryAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk NegativeEntry
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)NegativeEntryAsInt;
            }

            set
            {
                NegativeEntryAsInt = (int)value;
            }
        }

        public int VoidAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk Void
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)VoidAsInt;
            }

            set
            {
                VoidAsInt = (int)value;
            }
        }

        public int ReturnAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk Return
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)ReturnAsInt;
            }

            set
            {
                ReturnAsInt = (int)value;
            }
        }

        public int PercentOneAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk PercentOne
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)PercentOneAsInt;
            }

            set
            {
                PercentOneAsInt = (int)value;
            }
        }

        public int PercentTwoAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk PercentTwo
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)PercentTwoAsInt;
            }

            set
            {
                PercentTwoAsInt = (int)value;
            }
        }

        public int PlusMinusTwoAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk PlusMinusTwo
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)PlusMinusTwoAsInt;
            }

            set
            {
                PlusMinusTwoAsInt = (int)value;
            }
        }

        public int PlusMinusOneAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk PlusMinusOne
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)PlusMinusOneAsInt;
            }

            set
            {
                PlusMinusOneAsInt = (int)value;
            }
        }

        public int ConditionClearAsInt { get; set; }

        public ECRConfigurationSwitches.OkNotOk ConditionClear
        {
            get
            {
                return (ECRConfigurationSwitches.OkNotOk)ConditionClearAsInt;
            }

            set
            {
                ConditionClearAsInt = (int)value;
            }
        }

        public int LaloAsInt { get; set; }

        /// <summary>
        /// Lalo is typed with the same Halo enum as the Halo property, so both accept the same set
        /// of values.
        /// </summary>
        public ECRConfigurationSwitches.Halo Lalo
        {
            get
            {
                return (ECRConfigurationSwitches.Halo)LaloAsInt;
            }

            set
            {
                LaloAsInt = (int)value;
            }
        }

        /// <summary>
        /// Raw int behind Halo; its name ends in "Asint", unlike the other backing properties.
        /// </summary>
        public int HaloAsint { get; set; }

        public ECRConfigurationSwitches.Halo Halo
        {
            get
            {
                return (ECRConfigurationSwitches.Halo)HaloAsint;
            }

            set
            {
                HaloAsint = (int)value;
            }
        }

        /// <summary>
        /// Stored as a plain int with no enum wrapper and no range check.
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// ID is a long, separate from the int ClerkID; the copy constructor carries both across.
        /// </summary>
        public long ID { get; set; }

        public int ClerkID { get; set; }

        public string Name
        {
            get
            {
                return mName;
            }

            set
            {
                mName = value;
                // Raised after the field is assigned, so handlers that read Name see the new
                // value. It fires even when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        // ReSharper disable once InconsistentNaming
        public int ClerkTypeAsInt { get; set; }

        /// <summary>
        /// Same int-backed pattern as the switches, typed with the ClerkType enum.
        /// </summary>
        public ECRConfigurationSwitches.ClerkType ClerkType
        {
            get
            {
                return (ECRConfigurationSwitches.ClerkType)ClerkTypeAsInt;
            }

            set
            {
                ClerkTypeAsInt = (int)value;
            }
        }

        // ReSharper disable once InconsistentNaming
        public int ClerkType2AsInt { get; set; }

        public ECRConfigurationSwitches.ClerkType2 ClerkType2
        {
            get
            {
                return (ECRConfigurationSwitches.ClerkType2)ClerkType2AsInt;
            }

            set
            {
                ClerkType2AsInt = (int)value;
            }
        }

        public string Pin
        {
            get
            {
                return mPin;
            }

            set
            {
                mPin = value;
                // Like Name, it notifies on every assignment, including one to the same or a null
                // value.
                OnPropertyChanged(new PropertyChangedEventArgs("Pin"));
            }
        }

        /// <summary>
        /// Object reference to the owning configuration. The copy constructor leaves it unset,
        /// while it keeps BelongsToConfigurationID.
        /// </summary>
        public ECRClerkConfiguration BelongsToConfiguration { get; set; }

        public long BelongsToConfigurationID { get; set; }

        /// <summary>
        /// GetHashCode is not overridden here, so the text comes from object identity rather than
        /// from the field values. A copy made by the copy constructor normally shows a different
        /// string.
        /// </summary>
        public override string ToString()
        {
            return GetHashCode().ToString();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            // The handler is read into a local first, so a subscriber removed between the null
            // check and the call cannot cause a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, pE);
            }
        }

        #endregion
    }
}
