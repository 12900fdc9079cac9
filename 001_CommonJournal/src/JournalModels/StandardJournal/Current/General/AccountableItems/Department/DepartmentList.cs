/*
 * List of departments whose ToString reports only the element count, so three entries give "3
 * Items".
 */
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department
{
    [Serializable]
    public class DepartmentList : List<Department>
    {
        public override string ToString()
        {
            var tString = "";
            tString += this.Count.ToString();
            return tString + " Items";
        }
    }
}
