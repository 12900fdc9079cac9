using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
	/// <summary>
	/// Free department line; the department is written as an XML element named Department.
	/// </summary>
	public class DepartmentOffertPosition : AOffertPosition
	{
		[XmlIgnore]
		public Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department Item
		{
			get; set;
		}

		// XmlSerializer refuses a member that hides a base member of another type, whatever its
		// XML name, so the department is written through this property.
		[XmlElement("Department")]
		public Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department Department
		{
			get { return Item; }
			set { Item = value; }
		}

		public override string ToString()
		{
			return (base.ToString() + "\n\r") + "     Offert";
		}
	}
}
