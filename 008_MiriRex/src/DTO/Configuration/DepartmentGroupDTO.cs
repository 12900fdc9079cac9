/*
 * Holds one department group, which belongs to a department configuration. Its name raises
 * PropertyChanged for binding, and its output locations are stored as ints that a database mapper
 * fills and that are read back through enum casts. A copy constructor clones the mapped values.
 */
using System;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration
{
    /// <summary>
    /// belongs to SofiConfigurationDTO.ECRDepartmentConfiguration
    /// </summary>
    public class DepartmentGroupDTO : INotifyPropertyChanged
    {
        /// <summary>
        /// Copies ID, Name, OutputLocation and GroupID. OutputLocation1280 is not assigned and
        /// stays zero in the copy.
        /// </summary>
        public DepartmentGroupDTO(DepartmentGroupDTO pDto)
        {
            this.ID = pDto.ID;
            this.Name = pDto.Name;
            this.OutputLocation = pDto.OutputLocation;
            this.GroupID = pDto.GroupID;
        }

        public DepartmentGroupDTO()
        {
        }


        public long ID { get; set; }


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






        public int GroupID { get; set; }



        /// <summary>
        /// Raw int behind OutputLocation, which the getter casts without a range check. Neither
        /// this value nor OutputLocation1280 raises change notification.
        /// </summary>
        public int OutputLocationAsInt { get; set; }
        // DB Mapper must set this property
        public MiriRex.Enum.ECRConfigurationSwitches.OutputLocation OutputLocation 
        {
            get { return (Enum.ECRConfigurationSwitches.OutputLocation)OutputLocationAsInt; }
            set { OutputLocationAsInt = (int)value; }
        }




        public int OutputLocation1280AsInt { get; set; }
        // DB Mapper must set this property
        public MiriRex.Enum.ECRConfigurationSwitches.OutputLocation1280 OutputLocation1280
        {
            get { return (Enum.ECRConfigurationSwitches.OutputLocation1280)OutputLocation1280AsInt; }
            set { OutputLocation1280AsInt = (int)value; }
        }


        #region notifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies handlers only if at least one is attached.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, pE);
        }
        #endregion notifyPropertyChanged

    }
}
