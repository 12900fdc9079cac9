/*
 * A department is a taxable item built from an ID and a name; the parameterless constructor gives
 * ID 0 and a fixed placeholder name. BelongsToGroup is excluded from both serializers, so only the
 * base's group ID and group name are kept.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.DepartmentGroup;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department
{
    [Serializable]
    public class Department : ATaxableItem
    {
        public Department(long pID, string pNameAsString)
        {
            this.ID = pID;
            this.Name = pNameAsString;
        }

        public Department()
            : this(0, "unbekannte warengruppe")
        { }

        [IgnoreDataMember, XmlIgnore]
        public DepartmentGroup.DepartmentGroup BelongsToGroup { get; set; }
    }
}
