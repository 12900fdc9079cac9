/*
 * Holds one department record, which belongs to a department group, for database mapping and data
 * binding. Enum-typed settings are stored as plain ints that a database mapper fills. Each int has
 * an enum view cast over it. The ID, group link, name and colour raise PropertyChanged so bound
 * views refresh. The colour is kept as text and parsed into a WPF colour on every read, and a copy
 * constructor clones the mapped values into a fresh instance.
 */
using System;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration
{
    /// <summary>
    /// belongs to DepartmentGroup
    /// </summary>
    public class DepartmentDTO: INotifyPropertyChanged
    {
        // ctor
        public DepartmentDTO()
        {
            
        }
        /// <summary>
        /// Copies each mapped value by assignment, and the enum values go through their int-backed
        /// properties, so the copy's AsInt fields match the source. BelongsToConfigurationID,
        /// BelongsToConfiguration and the colour text are not assigned and keep their defaults, and
        /// pOther must not be null.
        /// </summary>
        public DepartmentDTO(DepartmentDTO pOther)
        {
            this.DepartmentID = pOther.DepartmentID;
            this.Name = pOther.Name;
            this.NormalSingle = pOther.NormalSingle;
            this.PositiveNegative = pOther.PositiveNegative;
            this.Taxrate = pOther.Taxrate;
            this.TakeOutTaxrate = pOther.TakeOutTaxrate;
            this.Price = pOther.Price;
            this.ID = pOther.ID;
            this.Hash = pOther.Hash;
            this.DepartmentGroupID = pOther.DepartmentGroupID;
            this.Halo = pOther.Halo;
            this.Lalo = pOther.Lalo;
        }

     
        /// <summary>
        /// Raw value that the mapper reads and writes. Hash casts it to the enum on each read
        /// without checking that it is a defined member, so any stored int comes back unchanged as
        /// that enum type.
        /// </summary>
        public int HashAsInt { get; set; }
        // DB Mapper must set this property
        public MiriRex.Enum.ECRConfigurationSwitches.YesNo Hash
        {
            get { return (Enum.ECRConfigurationSwitches.YesNo)HashAsInt; }
            set { HashAsInt = (int)value; }
        }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        private int mDepartmentGroupID;
        public int DepartmentGroupID 
        { 
            get 
            { 
                return mDepartmentGroupID; 
            }
            set 
            { 
                mDepartmentGroupID = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DepartmentGroupID"));
            }
        }




        /// <summary>
        /// Unlike DepartmentID, DepartmentGroupID and Name, both tax rates are auto-properties and
        /// raise no change notification.
        /// </summary>
        public Enum.ECRConfigurationSwitches.TaxRate Taxrate { get; set; }


        public Enum.ECRConfigurationSwitches.TaxRate TakeOutTaxrate { get; set; }

        public int HaloAsInt { get; set; }
        // DB Mapper must set this property
        public MiriRex.Enum.ECRConfigurationSwitches.Halo Halo
        {
            get { return (Enum.ECRConfigurationSwitches.Halo)HaloAsInt; }
            set { HaloAsInt = (int)value; }
        }

     

        /// <summary>
        /// Lalo shares the Halo enum type but has its own int storage, so setting one leaves the
        /// other unchanged.
        /// </summary>
        public int LaloAsInt { get; set; }
        // DB Mapper must set this property
        public MiriRex.Enum.ECRConfigurationSwitches.Halo Lalo
        {
            get { return (Enum.ECRConfigurationSwitches.Halo)LaloAsInt; }
            set { LaloAsInt = (int)value; }
        }

       
        public long ID { get; set; }

        private long mDepartmentID;
        public long DepartmentID 
        { 
            get 
            { 
                return mDepartmentID; 
            }
            set 
            { 
                mDepartmentID = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DepartmentID"));
            } 
        }

        private string mName;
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


        public int NormalSingleAsInt { get; set; }
        // DB Mapper must set this property
        public Enum.ECRConfigurationSwitches.NormalSingle NormalSingle 
        {
            get { return (Enum.ECRConfigurationSwitches.NormalSingle)NormalSingleAsInt; }
            set { NormalSingleAsInt = (int)value; }
        }
        
        public int PositiveNegativeAsInt { get; set; }
        // DB Mapper must set this property
        public Enum.ECRConfigurationSwitches.PositiveNegative PositiveNegative
        {
            get { return (Enum.ECRConfigurationSwitches.PositiveNegative)PositiveNegativeAsInt; }
            set { PositiveNegativeAsInt = (int)value; }
        }

        public int Price { get; set; }

        /// <summary>
        /// <see cref="ConfigurationTypes.ECRDepartmentConfigurationDTO"/>
        /// </summary>
        public long BelongsToConfigurationID { get; set; }

        public ConfigurationTypes.ECRDepartmentConfigurationDTO BelongsToConfiguration { get; set; }

        /// <summary>
        /// Colour text in the form that Color.ToString produces, for example "#FFFF0000" for opaque
        /// red. Only the DepartmentColor property reads or writes it.
        /// </summary>
        private string mColor;
        /// <summary>
        /// convenience property for the Converter
        /// </summary>
        public global::System.Windows.Media.Color DepartmentColor
        {
            get 
            {
                // Null, empty or whitespace text yields default(Color), which has all four
                // channels at zero and so is fully transparent black.
                if (string.IsNullOrWhiteSpace(mColor))
                    return new global::System.Windows.Media.Color();

                object msc = global::System.Windows.Media.ColorConverter.ConvertFromString(mColor);
                if (msc != null)
                    return (global::System.Windows.Media.Color)msc;

                return new global::System.Windows.Media.Color();
            }
            set
            {
                // Storing the hex string rather than the struct lets the getter's ColorConverter
                // parse rebuild the same ARGB values after a set.
                mColor = value.ToString();
                OnPropertyChanged(new PropertyChangedEventArgs("DepartmentColor"));
            }
        }

        #region notifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached. With no handler the call does
        /// nothing.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, pE);
        }
        #endregion notifyPropertyChanged

    }
}
