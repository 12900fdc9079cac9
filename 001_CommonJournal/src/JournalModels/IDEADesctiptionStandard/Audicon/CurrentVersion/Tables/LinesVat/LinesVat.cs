/*
 * Keeps per-position VAT rows (gross, net, tax and tax key) in a lazily created list that callers
 * extend with AddRow. No totals are derived here, and amounts are stored exactly as supplied. Rows
 * hides the base Rows property. Column lookup, dates and CSV serialisation throw
 * NotSupportedException, so WriteCSV for this table fails before a file is created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Businesscases;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Locations;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.LinesVat
{
   public  class LinesVat : AAudiconAKOTable
    {
        public LinesVat(AIDEADescriptionModel pOwner) : 
            base(AudiconTableNames.lines_vat, 
            "Enthält die Umsatzsteuerbeträge einer Transaktions-Position", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        /// <summary>
        /// Null until Rows is first read; the getter then creates it, so it is never handed out as
        /// null.
        /// </summary>
        private LinesVatRows mRows;

        public new LinesVatRows Rows
        {
            get
            {
                if (mRows == null) mRows = new LinesVatRows();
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

        /// <summary>
        /// Appends as given; nothing checks that BRUTTO equals NETTO plus UST, and nothing merges
        /// rows that share SEQNUMMER and POS_ZEILE.
        /// </summary>
        public void AddRow(LinesVatRow linesVatRow)
        {
            Rows.Add(linesVatRow);
        }
    }
}
