/*
 * Holds a numbered message as a list of text lines and notifies listeners when the whole list is
 * replaced. Adding to or removing from Lines changes the same List without any PropertyChanged
 * event, because List<string> raises none. The constructor starts with an empty list, so Lines is
 * not null unless it is set to null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class CookingMessageDTO : INotifyPropertyChanged
    {
        private List<string> mLines;
        
        public int Number { get; set; }

        public CookingMessageDTO()
        {
            Lines = new List<string>();
        }

        public List<string> Lines
        {
            get { return mLines; }
            set { mLines = value; OnPropertyChanged(new PropertyChangedEventArgs("Lines")); }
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
