/*
 * List of department entries that either appends freely or merges entries sharing a Department ID.
 * AddOrAggregate finds an existing entry through GetByDepoartmentID and adds values into it, and
 * appends only when none is found. The list overload repeats this per entry, and the total methods
 * sum amounts or counts across the entries.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport
{
    public class SingleDepartmentReportList : List<SingleDepartmentReport>
    {
        /// <summary>
        /// Copies references from asList, so both lists share the same entry objects.
        /// </summary>
        public SingleDepartmentReportList(List<SingleDepartmentReport> asList)
        {
            foreach (SingleDepartmentReport li in asList)
            {
                Add(li);
            }
        }

        public SingleDepartmentReportList()
        {
        }

        /// <summary>
        /// Appends without merging, so one department can appear more than once.
        /// </summary>
        public void Add(Department pItem, decimal pAmount, decimal pCount)
        {
            SingleDepartmentReport item =
                new SingleDepartmentReport() {Department = pItem, Amount = pAmount, Count = pCount};
            Add(item);
        }

        public void AddOrAggregate(Department pItem, decimal pAmount, decimal pCount)
        {
            SingleDepartmentReport item =
                new SingleDepartmentReport() {Department = pItem, Amount = pAmount, Count = pCount};
            AddOrAggregate(item);
        }

        /// <summary>
        /// The argument and its Department must be non-null. When appended, the passed object
        /// itself is stored, so later merges change it. For example, dept 5 with count 2 and amount
        /// 10, merged with count 1 and amount 4.50, becomes count 3 and amount 14.50.
        /// </summary>
        public void AddOrAggregate(SingleDepartmentReport pSingleDepartment)
        {
            SingleDepartmentReport inList = GetByDepoartmentID(pSingleDepartment.Department.ID);
            if (inList == null)
            {
                Add(pSingleDepartment);
                return;
            }

            inList.AddValues(pSingleDepartment);
        }


        /// <summary>
        /// Linear search that skips null entries and entries without a department, returns the
        /// first match, and returns null when none match.
        /// </summary>
        public SingleDepartmentReport GetByDepoartmentID(long pID)
        {
            foreach (SingleDepartmentReport dep in this)
            {
                if (dep != null && dep.Department != null && dep.Department.ID == pID)
                {
                    return dep;
                }
            }

            return null;
        }

        public void AddOrAggregate(SingleDepartmentReportList pDepartments)
        {
            foreach (SingleDepartmentReport singleDepartment in pDepartments)
            {
                AddOrAggregate(singleDepartment);
            }
        }

        /// <summary>
        /// Unlike the lookup, this and GetTotalCount expect every entry to be non-null.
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
