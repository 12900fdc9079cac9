/*
 * Holds a drawer's timer, alarm and compulsory settings, storing the two switches as ints with
 * enum-typed wrappers that cast in both directions. Only Timer raises PropertyChanged; the
 * switches update silently.
 */
using System.ComponentModel;
using MiriRex.Enum;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class DrawerSettingDTO : INotifyPropertyChanged
    {
        private int mTimer;
        /// <summary>
        /// A null source returns early, leaving Timer at 0 and both switches at int 0, which reads
        /// back as whichever enum member has that value. Otherwise all three values are copied, and
        /// the Timer assignment delivers no event because nothing is subscribed yet.
        /// </summary>
        public DrawerSettingDTO(DrawerSettingDTO pDto)
        {
            if (pDto == null)
                return;

            Timer = pDto.Timer;
            AlarmOnOff = pDto.AlarmOnOff;
            Compulsory = pDto.Compulsory;
        }

        public DrawerSettingDTO()
        {
        }

        /// <summary>
        /// Any int is accepted here, and the getter returns a value outside the enum's members as
        /// an unnamed enum value.
        /// </summary>
        public int AlarmOnOffAsInt { get; set; }
        public ECRConfigurationSwitches.OnOff AlarmOnOff
        {
            get { return (ECRConfigurationSwitches.OnOff)AlarmOnOffAsInt; }
            set { AlarmOnOffAsInt = (int)value; }
        }

        public int CompulsoryAsInt { get; set; }
        public ECRConfigurationSwitches.YesNo Compulsory
        {
            get { return (ECRConfigurationSwitches.YesNo)CompulsoryAsInt; }
            set { CompulsoryAsInt = (int)value; }
        }

        public int Timer
        {
            get { return mTimer; }
            set { mTimer = value; OnPropertyChanged(new PropertyChangedEventArgs("Timer")); }
        }

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, pE);
        }

        #endregion
    }
}
