/*
 * Holds external delivery-number rows for a data model in a lazily created typed list. The class
 * has no add method of its own, so callers add through Rows or replace the list through its
 * setter. Rows hides the base Rows property. Column lookup, dates and CSV serialisation throw
 * NotSupportedException, so WriteCSV fails before writing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.ExternalDeliveryNumbers
{
    public class ExternalDeliveryNumbers : AAudiconAKOTable
    {
        public ExternalDeliveryNumbers(AIDEADescriptionModel pOwner) : 
            base(
            AudiconTableNames.external_delivery_numbers, 
            "Enthält die Lieferscheinnummern eines weiterführenden Systems, das nicht zwingend die Kasse ist", 
            pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private ExternalDeliveryNumbersRows mRows;

        public new ExternalDeliveryNumbersRows Rows
        {
            get
            {
                // Created on first read, so the getter never returns null, even after Rows has
                // been set to null.
                if (mRows == null) mRows = new ExternalDeliveryNumbersRows();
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
