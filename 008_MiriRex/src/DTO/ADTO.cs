/*
 * Abstract serializable base that raises property-change notifications to subscribers; every
 * concrete subclass must supply its own ToString.
 */
using System.ComponentModel;

namespace MiriRex.DTO
{
    [global::System.Serializable]
    public abstract class ADTO : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            // A local copy means an unsubscribe between the null check and the call cannot invoke
            // null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, pE);
        }

        public abstract override string ToString();
    }
}
