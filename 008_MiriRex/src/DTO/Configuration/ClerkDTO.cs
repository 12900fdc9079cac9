/*
 * Holds one clerk's settings within a clerk configuration and lets bound views observe edits. Each
 * switch is stored as an int backing property with an enum-typed wrapper that casts in both
 * directions, so the int and enum forms always hold the same value. Only Name and Pin raise
 * PropertyChanged, and every other setter updates silently. The two copy constructors copy value
 * by value, and the second also attaches the new clerk to a given parent configuration.
 */
using System;
using System.ComponentModel;
using MiriRex.DTO.ConfigurationTypes;
using MiriRex.Enum;

namespace MiriRex.DTO.Configuration
{
    public class ClerkDTO : INotifyPropertyChanged
    {
        private string mName;
        private string mPin;
        public ClerkDTO()
        {
        }

        /// <summary>
        /// Copies every scalar and switch value from pClerkDTO, including ID and
        /// BelongsToConfigurationID, but leaves BelongsToConfiguration unset; the two-argument
        /// overload sets that reference too. Setting Name and Pin here calls OnPropertyChanged, but
        /// the new instance has no subscribers yet, so no event is delivered.
        /// </summary>
        public ClerkDTO(ClerkDTO pClerkDTO)
        {
            ClerkID = pClerkDTO.ClerkID;
            Name = pClerkDTO.Name;
            ClerkType = pClerkDTO.ClerkType;
            ClerkType2 = pClerkDTO.ClerkType2;
            Pin = pClerkDTO.Pin;
            ID = pClerkDTO.ID;
            
            Rate = pClerkDTO.Rate;
            Halo = pClerkDTO.Halo;
            Lalo = pClerkDTO.Lalo;
            PlusMinusOne = pClerkDTO.PlusMinusOne;
            PlusMinusTwo = pClerkDTO.PlusMinusTwo;
            ConditionClear = pClerkDTO.ConditionClear;
            Void = pClerkDTO.Void;
            Return = pClerkDTO.Return;
            PercentOne = pClerkDTO.PercentOne;
            PercentTwo = pClerkDTO.PercentTwo;
            NegativeEntry = pClerkDTO.NegativeEntry;
            TaxExemption = pClerkDTO.TaxExemption;
            Po = pClerkDTO.Po;
            ExtraInvoice = pClerkDTO.ExtraInvoice;
            AllVoid = pClerkDTO.AllVoid;
            NegativeTotal = pClerkDTO.NegativeTotal;
            BelongsToConfigurationID = pClerkDTO.BelongsToConfigurationID;

        }

        /// <summary>
        /// Runs the one-argument copy first and then assigns the parent, so the copy gets
        /// BelongsToConfiguration from the argument and BelongsToConfigurationID from the source
        /// clerk; the two are not checked against each other.
        /// </summary>
        public ClerkDTO(ClerkDTO pClerkDTO, ECRClerkConfigurationDTO pBelongsToConfiguration)
            : this(pClerkDTO)
        {
            BelongsToConfiguration = pBelongsToConfiguration;
        }

        /// <summary>
        /// The AsInt property holds the stored value, and NegativeTotal only casts it, so setting
        /// either one changes both. Any int is accepted, including values that match no OkNotOk
        /// member, and the getter returns such a value unchanged as an unnamed enum value. The
        /// switches below follow the same pattern.
        /// </summary>
        public int NegativeTotalAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk NegativeTotal
        {
            get { return (ECRConfigurationSwitches.OkNotOk)NegativeTotalAsInt; }
            set { NegativeTotalAsInt = (int)value; }
        }

        public int AllVoidAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk AllVoid
        {
            get { return (ECRConfigurationSwitches.OkNotOk)AllVoidAsInt; }
            set { AllVoidAsInt = (int)value; }
        }

        public int ExtraInvoiceAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk ExtraInvoice
        {
            get { return (ECRConfigurationSwitches.OkNotOk)ExtraInvoiceAsInt; }
            set { ExtraInvoiceAsInt = (int)value; }
        }

        public int PoAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk Po
        {
            get { return (ECRConfigurationSwitches.OkNotOk)PoAsInt; }
            set { PoAsInt = (int)value; }
        }

        public int TaxExemptionAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk TaxExemption
        {
            get { return (ECRConfigurationSwitches.OkNotOk)TaxExemptionAsInt; }
            set { TaxExemptionAsInt = (int)value; }
        }

        public int NegativeEntryAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk NegativeEntry
        {
            get { return (ECRConfigurationSwitches.OkNotOk)NegativeEntryAsInt; }
            set { NegativeEntryAsInt = (int)value; }
        }

        public int VoidAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk Void
        {
            get { return (ECRConfigurationSwitches.OkNotOk)VoidAsInt; }
            set { VoidAsInt = (int)value; }
        }

        public int ReturnAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk Return
        {
            get { return (ECRConfigurationSwitches.OkNotOk)ReturnAsInt; }
            set { ReturnAsInt = (int)value; }
        }

        public int PercentOneAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk PercentOne
        {
            get { return (ECRConfigurationSwitches.OkNotOk)PercentOneAsInt; }
            set { PercentOneAsInt = (int)value; }
        }

        public int PercentTwoAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk PercentTwo
        {
            get { return (ECRConfigurationSwitches.OkNotOk)PercentTwoAsInt; }
            set { PercentTwoAsInt = (int)value; }
        }

        public int PlusMinusTwoAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk PlusMinusTwo
        {
            get { return (ECRConfigurationSwitches.OkNotOk)PlusMinusTwoAsInt; }
            set { PlusMinusTwoAsInt = (int)value; }
        }

        public int PlusMinusOneAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk PlusMinusOne
        {
            get { return (ECRConfigurationSwitches.OkNotOk)PlusMinusOneAsInt; }
            set { PlusMinusOneAsInt = (int)value; }
        }

        public int ConditionClearAsInt { get; set; }
        public ECRConfigurationSwitches.OkNotOk ConditionClear
        {
            get { return (ECRConfigurationSwitches.OkNotOk)ConditionClearAsInt; }
            set { ConditionClearAsInt = (int)value; }
        }

        /// <summary>
        /// Lalo uses the Halo enum type, the same type as the Halo property below, with its own int
        /// backing.
        /// </summary>
        public int LaloAsInt { get; set; }
        public ECRConfigurationSwitches.Halo Lalo
        {
            get { return (ECRConfigurationSwitches.Halo)LaloAsInt; }
            set { LaloAsInt = (int)value; }
        }

        /// <summary>
        /// This backing property's name ends in "Asint" rather than "AsInt", so any code that
        /// refers to it by name must match this exact spelling.
        /// </summary>
        public int HaloAsint { get; set; }
        public ECRConfigurationSwitches.Halo Halo
        {
            get { return (ECRConfigurationSwitches.Halo)HaloAsint; }
            set { HaloAsint = (int)value; }
        }

        /// <summary>
        /// Rate, ID and ClerkID are plain auto-properties and raise no change event.
        /// </summary>
        public int Rate { get; set; }

        public long ID { get; set; }

        public int ClerkID { get; set; }

        /// <summary>
        /// Raises PropertyChanged with "Name" on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public string Name
        {
            get { return mName; }
            set { mName = value; OnPropertyChanged(new PropertyChangedEventArgs("Name")); }
        }

        public int ClerkTypeAsInt { get; set; }
        /// <summary>
        /// ClerkType and ClerkType2 use separate enum types, each with its own int backing.
        /// </summary>
        public ECRConfigurationSwitches.ClerkType ClerkType
        {
            get { return (ECRConfigurationSwitches.ClerkType)ClerkTypeAsInt; }
            set { ClerkTypeAsInt = (int)value; }
        }

        public int ClerkType2AsInt { get; set; }
        public ECRConfigurationSwitches.ClerkType2 ClerkType2
        {
            get { return (ECRConfigurationSwitches.ClerkType2)ClerkType2AsInt; }
            set { ClerkType2AsInt = (int)value; }
        }

        /// <summary>
        /// Like Name, raises PropertyChanged on every assignment, whether or not the value changed.
        /// </summary>
        public string Pin
        {
            get { return mPin; }
            set { mPin = value; OnPropertyChanged(new PropertyChangedEventArgs("Pin")); }
        }

        /// <summary>
        /// The one-argument copy constructor does not copy this reference but does copy
        /// BelongsToConfigurationID, so a copy can carry the ID without the object.
        /// </summary>
        public ECRClerkConfigurationDTO BelongsToConfiguration { get; set; }
        public long BelongsToConfigurationID { get; set; }




        /// <summary>
        /// Returns the hash code as text, which identifies the instance rather than describing its
        /// contents; two copies with equal values normally show different strings, since
        /// GetHashCode is not overridden here.
        /// </summary>
        public override string ToString()
        {
            return GetHashCode().ToString();
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the event into a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a call through null.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, pE);
        }

        #endregion
    }
}
