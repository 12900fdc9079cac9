/*
 * Holds four mode passwords as plain strings. Each setter stores the value and then raises
 * PropertyChanged with that property's name, so listeners such as data bindings can refresh.
 */
using System.ComponentModel;

namespace MiriRex.DTO.Configuration.System
{
    public class SystemSecurityOptionsDTO : INotifyPropertyChanged
    {
        private string mCalculationModePassword;
        public string CalculationModePassword
        {
            get
            {
                return mCalculationModePassword;
            }
            set
            {
                mCalculationModePassword = value;
                // The name passed here must match the property name exactly, or listeners that
                // filter by name will miss the change. The event fires on every assignment, even
                // when the value is unchanged.
                OnPropertyChanged(new PropertyChangedEventArgs("CalculationModePassword"));
            }
        }

        private string mProgrammModePassword;
        public string ProgrammModePassword
        {
            get
            {
                return mProgrammModePassword;
            }
            set
            {
                mProgrammModePassword = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ProgrammModePassword"));
            }
        }

        private string mZModePassword;
        public string ZModePassword
        {
            get
            {
                return mZModePassword;
            }
            set
            {
                mZModePassword = value;
                OnPropertyChanged(new PropertyChangedEventArgs("ZModePassword"));
            }
        }

        private string mTrainingModePassword;
        public string TrainingModePassword
        {
            get
            {
                return mTrainingModePassword;
            }
            set
            {
                mTrainingModePassword = value;
                OnPropertyChanged(new PropertyChangedEventArgs("TrainingModePassword"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can also raise a change notification for any property name.
        /// </summary>
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            // Reading the event into a local first keeps the null check and the call on the same
            // delegate, even if a handler unsubscribes in between.
            PropertyChangedEventHandler VEvent = this.PropertyChanged;
            // With no subscribers the event is null, and nothing is raised.
            if (VEvent != null)
            {
                VEvent(this, pE);
            }
        }
    }
}
