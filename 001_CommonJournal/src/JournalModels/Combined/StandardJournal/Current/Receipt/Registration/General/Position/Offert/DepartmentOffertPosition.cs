using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert
{
	/// <summary>
	/// Free department line; the department is written as an XML attribute named Department.
	/// </summary>
	public class DepartmentOffertPosition : AOffertPosition
	{
		[XmlAttribute("Department")]
		public Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department.Department Item
		{
			get; set;
		}

		public override string ToString()
		{
			return (base.ToString() + "\n\r") + "     Offert";
		}
	}
}
