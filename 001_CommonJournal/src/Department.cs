/*
 * Taxable item identified by ID and name, with a back-reference to its DepartmentGroup that both
 * DataContract and XML serialization skip.
 */
using System . Runtime . Serialization;
using System . Xml . Serialization;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Abstract;
using Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . DepartmentGroup;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Department
{
    [System . Serializable]
    public class Department : ATaxableItem
    {
        public Department ( long pID , string pNameAsString )
        {
            ID = pID;
            Name = pNameAsString;
        }
        /// <summary>
        /// Defaults to ID 0 and a fixed default name.
        /// </summary>
        public Department ( ) : this ( 0L , "unbekannte warengruppe" )
        {}

        /// <summary>
        /// After deserialization this is null and must be set again; BelongsToGroupID and
        /// BelongsToGroupName from ATaxableItem are serialized normally.
        /// </summary>
        [IgnoreDataMember]
        [XmlIgnore]
        public DepartmentGroup.DepartmentGroup BelongsToGroup
        {
            get;
            set;
        }
    }
}
