/*
 * A Plu is a taxable item linked to a department. The copy constructor copies ID and Name through
 * the base and shares the same Department reference. BelongsToDepartment is skipped by
 * XmlSerializer, and ToString repeats the ID, so ID 7 named Cola gives "7 Cola ID: 7".
 */
using System.Xml.Serialization;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using System;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu
{
    [Serializable]
    public class Plu : ATaxableItem
    {
        public Plu()
        {
        }
        
        public Plu(Plu pModel)
            : base(pModel)
        {
            if(pModel == null) return;
            this.BelongsToDepartment = pModel.BelongsToDepartment;
        }

        [ XmlIgnore]
        public Department.Department BelongsToDepartment { get; set; }

        public override string ToString()
        {
            var tString = base.ToString() + " ID: " + this.ID;
            return tString;
        }
    }
}
