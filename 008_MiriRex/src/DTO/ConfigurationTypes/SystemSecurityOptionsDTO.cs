/*
 * Holds four mode passwords of a configuration as strings for data binding. Each setter stores the
 * value in its private field and then raises PropertyChanged with the property's own name, so a
 * bound view refreshes. There is no constructor, so all four start as null.
 */
using System.ComponentModel;

namespace MiriRex.DTO.ConfigurationTypes
{
    /// <summary>
    /// belongs to SofiConfigurationDTO
    /// </summary>
    public class SystemSecurityOptionsDTO : INotifyPropertyChanged 
    {
        #region notifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invokes PropertyChanged only when a handler is attached. The event args carry the name
        /// that bindings match against the property.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, pE);
        }
        #endregion notifyPropertyChanged

        #region private Members
        string mCalculationModePassword;
        string mProgrammModePassword;
        string mZModePassword;
        string mTrainingModePassword;
        #endregion

        #region properties
        public string CalculationModePassword 
        {
            get { return mCalculationModePassword; }
            set 
            { 
                mCalculationModePassword = value;
                OnPropertyChanged(new PropertyChangedEventArgs("CalculationModePassword"));
            }
        }

        public string ProgrammModePassword 
        {
            get { return mProgrammModePassword; }
            // The notification string must match the property name exactly, including this
            // spelling, or bound views will not update.
            set { mProgrammModePassword = value;
            OnPropertyChanged(new PropertyChangedEventArgs("ProgrammModePassword"));
            }
        }

        public string ZModePassword 
        {
            get { return mZModePassword; }
            set { mZModePassword = value;
            OnPropertyChanged(new PropertyChangedEventArgs("ZModePassword"));
            }
        }

        public string TrainingModePassword 
        {
            get { return mTrainingModePassword; }
            set { mTrainingModePassword = value;
            OnPropertyChanged(new PropertyChangedEventArgs("TrainingModePassword"));
            }
        }

        #endregion properties
    }
}
