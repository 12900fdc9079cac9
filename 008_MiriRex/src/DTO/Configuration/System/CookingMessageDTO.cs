/*
 * Holds one numbered message as a list of text lines. Assigning a new Lines list raises
 * PropertyChanged, but adding to or editing the existing list does not, and changes to Number
 * raise nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MiriRex.DTO.Configuration.System
{
    public class CookingMessageDTO : INotifyPropertyChanged
    {
        private List<string> mLines;

        public int Number { get; set; }

        public CookingMessageDTO()
        {
            // Starts with an empty list so a new object's Lines is not null; a later assignment
            // may still set it to null.
            Lines = new List<string>();
        }

        public List<string> Lines
        {
            get
            {
                return mLines;
            }

            set
            {
                mLines = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Lines"));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, pE);
            }
        }

        #endregion
    }
}
