/*
 * Agency table for the Audicon AKO export. PaRow rows are held in a lazily created PaRows list,
 * and exportable columns are taken from PaRow by reflection. The CSV text comes from
 * ServiceStack's CsvSerializer over that list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.agencies.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.agencies
{
    public class Pa : AAudiconAKOTable
    {
        private PaRows mRows;

        public Pa(AIDEADescriptionModel pOwner)
            : base(AudiconTableNames.pa, "Agenturen, die in den Kassenabschlüssen vorkommen können",
                pOwner)
        {
        }


        public PaRows Rows
        {
            // Built on first read so serialization works on an empty table; setting null starts a
            // new list on the next read.
            get { return mRows ?? (mRows = new PaRows()); }
            set { mRows = value; }
        }


        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(PaRow));
        }

        /// <summary>
        /// Default DateTime for both ends.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToString(Rows);
        }
    }
}
