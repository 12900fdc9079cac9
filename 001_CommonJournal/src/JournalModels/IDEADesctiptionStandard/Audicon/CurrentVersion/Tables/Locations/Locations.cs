/*
 * Stores location rows in a lazily created list and reports their count. It passes an empty
 * description, so ToString prints only the name line. There is no add method, so callers add to
 * Rows directly. Rows hides the base Rows property, and column lookup, dates and CSV serialisation
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Locations
{
    public class Locations : AAudiconAKOTable
    {
        public Locations(AIDEADescriptionModel pOwner) : 
            base(AudiconTableNames.locations, "", pOwner)
        {
        }

        /// <summary>
        /// Reading Rows creates the list when needed, so a new table counts 0.
        /// </summary>
        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private LocationRows mRows;

        public new LocationRows Rows
        {
            get
            {
                if (mRows == null) mRows = new LocationRows();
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
