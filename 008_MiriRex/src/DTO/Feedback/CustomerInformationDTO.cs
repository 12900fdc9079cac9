/*
 * Holds a customer's name, company, telephone and e-mail for feedback, and raises PropertyChanged
 * with the property's name each time one of them is set, so bound views can refresh. ToString
 * joins the four values into labelled lines.
 */
using System.ComponentModel;

namespace MiriRex.DTO.Feedback
{
    /// <summary>
    /// Dto file for the customerinformation
    /// </summary>
    public class CustomerInformationDTO : INotifyPropertyChanged
    {
        private string mName;
        public string Name
        {
            get { return mName; }

            // The event is raised on every assignment, even when the new value equals the old one.
            set { mName = value; OnPropertyChanged(new PropertyChangedEventArgs("Name")); }
        }
        private string mCompanyName;
        public string CompanyName
        {
            get { return mCompanyName; }

            set { mCompanyName = value; OnPropertyChanged(new PropertyChangedEventArgs("CompanyName")); }
        }
        private string mTelephone;
        public string Telephone
        {
            get { return mTelephone; }

            set { mTelephone = value; OnPropertyChanged(new PropertyChangedEventArgs("Telephone")); }
        }
        private string mEMail;
        public string EMail
        {
            get { return mEMail; }

            set { mEMail = value; OnPropertyChanged(new PropertyChangedEventArgs("EMail")); }
        }

        public override string ToString()
        {
            // Every line, the last included, ends with a newline; a null value shows as an empty
            // label, because string concatenation treats null as empty.
            return
                "Name: " + Name + "\n" +
                "Company: " + CompanyName + "\n" +
                "Telephone: " + Telephone + "\n" +
                "EMail: " + EMail + "\n";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(PropertyChangedEventArgs pE)
        {
            // Copying the delegate first means the null check and the call see the same handler,
            // even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, pE);
        }
    }
}
