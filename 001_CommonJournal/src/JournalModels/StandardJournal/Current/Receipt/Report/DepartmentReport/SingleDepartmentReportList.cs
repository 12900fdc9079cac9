using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    /// <summary>
    ///  Stellt die Tabelle 5d. und 5g. dar. Kann aber auch in anderen Reports Vorkommen,
    /// z.B. in den Reports 6a-6e und 7a-7e. Die Temlpateeinträge scheinen aber für alle gleich
    /// zu sein also scheint entweder hier oder dort die Werte immer komplett 0 zu sein.
    /// Ein Measure wird erstellt falls das Template in der Tabelle 5 vorhanden ist und somit die
    /// Measure als wichtig markiert werden kann.
    /// </summary>
    #region using

    #endregion

    public class SingleDepartmentReportList : List<SingleDepartmentReport>
    {

        /// <summary>
        /// Copies the rows one by one with plain Add, so duplicate department IDs in the source are
        /// kept and not merged.
        /// </summary>
        public SingleDepartmentReportList(List<SingleDepartmentReport> asList)
        {
            foreach (SingleDepartmentReport dep in asList)
            {
                Add(dep);
            }
        }

        public SingleDepartmentReportList()
        {

        }

        /// <summary>
        /// Always appends, even when the department is already present; use AddOrAggregate to merge
        /// instead.
        /// </summary>
        public void Add(Department pItem, decimal pAmount, decimal pCount)
        {


            SingleDepartmentReport dep = new SingleDepartmentReport
            {
               
                Department = pItem,
                Amount = pAmount,
                Count = pCount
            };
            Add(dep);
        }

        /// <summary>
        /// Same row shape as Add, but it is merged into an existing row for the same department ID.
        /// </summary>
        public void AddOrAggregate(Department pItem, decimal pAmount, decimal pCount)
        {


            SingleDepartmentReport dep = new SingleDepartmentReport
            {
              
                Department = pItem,
                Amount = pAmount,
                Count = pCount
            };
            AddOrAggregate(dep);
        }

        /// <summary>
        /// The incoming row's Department must not be null, because its ID is read before any check.
        /// When no row matches, the instance itself is stored, so later merges change the caller's
        /// object.
        /// </summary>
        public void AddOrAggregate(SingleDepartmentReport pSingleDepartment)
        {
          SingleDepartmentReport dep=  GetByDepoartmentID(pSingleDepartment.Department.ID);
          if (dep == null) { Add(pSingleDepartment); return; }
          dep.AddValues(pSingleDepartment);
        }

      /// <summary>
      /// Rows with no Department are skipped and never match. The first row with the ID wins, so
      /// rows that Add appended as duplicates stay unseen.
      /// </summary>
      public SingleDepartmentReport GetByDepoartmentID(long pID)
      {
        foreach (var dep in this)
        {
          if (dep == null) continue; // just to be safe
          if (dep.Department == null) continue;
          if (dep.Department.ID == pID)
            return dep;
        }
        return null;
      }

        /// <summary>
        /// Each row goes through AddOrAggregate, so merging two lists keeps one row per department
        /// ID.
        /// </summary>
        public void AddOrAggregate(SingleDepartmentReportList pDepartments)
        {
            foreach (SingleDepartmentReport dep in pDepartments)
            {
                AddOrAggregate(dep);
            }           
        }
        
        /// <summary>
        /// Returns 0 for an empty list. A null row in the list would throw here, although the
        /// lookup skips such rows.
        /// </summary>
        public decimal GetTotalAmount()
        {
            return this.Sum(dep => dep.Amount);
        }

        public decimal GetTotalCount()
        {

            return this.Sum(dep => dep.Count);
        }


    }
}
