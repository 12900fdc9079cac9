using System.Xml.Serialization;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
    public class DepartmentOffertPosition : AOffertPosition
    {
        /// <summary>
        /// Hides the base Item with a Department typed property. Code that reads the position as
        /// its base type still gets the base Item, a separate value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Department")]
        public new Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department.Department Item { get; set; }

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
