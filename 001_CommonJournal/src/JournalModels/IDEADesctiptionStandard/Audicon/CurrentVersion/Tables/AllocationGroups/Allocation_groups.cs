/*
 * Holds allocation-group rows for one data model in a lazily created typed list and reports how
 * many there are. The constructor hands the table name and a German description to the shared
 * base, which keeps the owner for file naming. Rows hides the base Rows property, so code holding
 * the table as AIDEADescriptionTable sees the base list, not these rows. Column lookup, the date
 * range and CSV serialisation all throw NotSupportedException, so WriteCSV on this table fails
 * before any file is written.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;


namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups
{
    public class Allocation_groups : AAudiconAKOTable
    {
        public Allocation_groups(AIDEADescriptionModel pOwner) : 
            base(AudiconTableNames.alocation_groups, "Enthält die Abrechungskreise, die innerhalb einer Transaction " +
                                                        "aufgetreten sein können. Die Zuordnung geschieht über " +
                                                        "cash_point_closing_numbewr und sequence_number. Eine Transaktion " +
                                                        "kann mehrere Abrechungskklreise beinhalten, jeder Abrechungskreis" +
                                                        " wird als eigene Zeile dargestellt", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// Stays null until Rows is first read; assigning null makes the next read start a new
        /// empty list.
        /// </summary>
        private AllocationGroupRows mRows;

        public new AllocationGroupRows Rows
        {
            get
            {
                if (mRows == null) mRows = new AllocationGroupRows();
                return mRows;
            }
            set { mRows = value; }
        }


        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotSupportedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotSupportedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotSupportedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotSupportedException();
        }
    }
}
