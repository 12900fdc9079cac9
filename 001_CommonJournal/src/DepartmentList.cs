/*
 * Serializable list of departments whose ToString shows only the count.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . Department
{
    [System.Serializable]
    public class DepartmentList : List
        <Department>
    {
        public override string ToString ( )
        {
            // Three entries give "3 Items".
            return "" + this.Count.ToString ( ) + " Items";
        }
    }
}
