/*
 * Defines the table of terminals that belong to a register closing, with one row per terminal. A
 * SlavesRow describes a terminal by its id, brand, model, serial number, software brand and
 * version, all held as text, plus an int Z_NR. The Slaves table keeps these rows in a SlaveRows
 * list that is created lazily. It reports their count through GetRowCount.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Slaves
{
    
    /// <summary>
    /// A plain list of SlavesRow with no members of its own, used as the type of Slaves.Rows.
    /// </summary>
    public class SlaveRows : System.Collections.Generic.List<Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Slaves.SlavesRow>
    {
    }

    public class Slaves : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        public Slaves(AIDEADescriptionModel pOwner) : base(AudiconTableNames.slaves, "Enthält die Slave-Kassen (Terminals) des Kassenabschlusses. Jede Zeile beinhaltet eine neue Kasse", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// The getter replaces a null backing list with a new empty SlaveRows, so counting and
        /// adding never hit null; rows are added directly, as there is no AddRow helper.
        /// </summary>
        public SlaveRows Rows { get
            {
                if (mRows == null)
                {
                    mRows = new SlaveRows();
                }
                return mRows;
            }
                    set
            {
                mRows = value;
            
            }
        }
   
        /// <summary>
        /// Null until Rows is first read or assigned.
        /// </summary>
        private SlaveRows mRows;

        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotImplementedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotImplementedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotImplementedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotImplementedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotImplementedException();
        }
    }

    public class SlavesRow : Common_Journal.JournalModels.IDEADesctiptionStandard.General.AIDEADescriptionRow
    {
        public string TERMINAL_ID { get; set; }
        public string TERMINAL_BRAND { get; set; }
        public string TERMINAL_MODELL { get; set; }
        public string TERMINAL_SERIENNR { get; set; }
        public string TERMINAL_SOFTWARE_BRAND { get; set; }
        public string TERMINAL_VERSION { get; set; }
        /// <summary>
        /// A non-nullable int, so a row whose Z_NR was never set reports 0.
        /// </summary>
        public int Z_NR { get; set; }
    }
}
