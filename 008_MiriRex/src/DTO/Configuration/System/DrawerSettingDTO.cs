/*
 * Holds drawer settings: a timer value, an alarm on/off switch and a compulsory yes/no switch. The
 * two switches are stored as ints behind enum-typed properties that cast both ways without range
 * checks. Only Timer raises PropertyChanged.
 */
using MiriRex.Enum;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration.System
{
    public class DrawerSettingDTO : INotifyPropertyChanged
    {
        private int mTimer;

        /// <summary>
        /// Copies the three settings from another instance. A null source returns early and leaves
        /// every value at 0, instead of throwing.
        /// </summary>
        public DrawerSettingDTO(DrawerSettingDTO pDto)
        {
            if (pDto == null)
            {
                return;
            }
            // Goes through the Timer setter; the new object has no subscribers yet, so the event
            // reaches no one.
            Timer = pDto.Timer;
            AlarmOnOff = pDto.AlarmOnOff;
            Compulsory = pDto.Compulsory;
        }

        public DrawerSettingDTO()
        {
        }

        // ReSharper disable once InconsistentNaming
        public int AlarmOnOffAsInt { get; set; }

        /// <summary>
        /// Reads back whatever int is stored, even one that matches no named OnOff member.
        /// </summary>
        public ECRConfigurationSwitches.OnOff AlarmOnOff
        {
            get
            {
                return (ECRConfigurationSwitches.OnOff)AlarmOnOffAsInt;
            }

            set
            {
                AlarmOnOffAsInt = (int)value;
            }
        }

        // ReSharper disable once InconsistentNaming
        public int CompulsoryAsInt { get; set; }

        public ECRConfigurationSwitches.YesNo Compulsory
        {
            get
            {
                return (ECRConfigurationSwitches.YesNo)CompulsoryAsInt;
            }

            set
            {
                CompulsoryAsInt = (int)value;
            }
        }

        public int Timer
        {
            get
            {
                return mTimer;
            }

            set
            {
                mTimer = value;
                // Raised on every assignment, including one that does not change the value.
                OnPropertyChanged(new PropertyChangedEventArgs("Timer"));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            // The local copy guards against the handler being removed between the null check and
            // the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, pE);
            }
        }

        #endregion
    }
}
