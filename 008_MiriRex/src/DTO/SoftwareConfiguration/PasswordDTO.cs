/*
 * Serializable container for one password setting: its region, whether it is kept as clear text,
 * the password string, and empty and active flags.
 */
using System;
using MiriRex.Enum.SoftwareSwitches;
using System.ComponentModel;

namespace MiriRex.DTO.SoftwareConfiguration
{
    [Serializable()]
    public class PasswordDTO
    {
        public PasswordRegionType PasswordRegion { get; set; }
        public bool IsClearText { get; set; }
        public string Password { get; set; }
        private bool mIsEmtpy;
        public bool IsEmtpy {
            get { return mIsEmtpy; }
            set { mIsEmtpy = value; }
        }
        /// <summary>
        /// Of all the properties here, only IsActive raises PropertyChanged when set; the others
        /// just store the value.
        /// </summary>
        private bool mIsActive;
        public bool IsActive
        {
            get { return mIsActive; }

            set { mIsActive = value; OnPropertyChanged(new PropertyChangedEventArgs("IsActive")); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, pE);
        }
    }
}
