using System.Xml.Serialization;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
    public class DepartmentOffertPosition : AOffertPosition
    {
        /// <summary>
        /// Hides the base Item with a Department typed property. Code that reads the position as
        /// its base type still gets the base Item, a separate value.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department.Department Item { get; set; }

        /// <summary>
        /// Writes the department as an XML element named Department; XmlSerializer refuses the
        /// hiding Item itself, whatever its XML name.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Department")]
        public Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department.Department Department
        {
            get { return Item; }
            set { Item = value; }
        }

        public override string ToString()
        {
            var result = base.ToString() + "\n\r";
            result += "     Offert";

            return result;
        }

        public DepartmentOffertPosition()
        {

        }
    }
}
