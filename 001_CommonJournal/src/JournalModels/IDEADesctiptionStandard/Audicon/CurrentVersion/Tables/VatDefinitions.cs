/*
 * Declares a table under the vat_definitions name, bound to its owning model. Unlike Vat, it keeps
 * no rows and no rate templates of its own.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables
{
    public class VatDefinitions : Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General.AAudiconAKOTable
    {
        /// <summary>
        /// Its description matches the Vat table's first sentence, without the note about keys from
        /// 1000.
        /// </summary>
        public VatDefinitions(AIDEADescriptionModel pOwner) : base(AudiconTableNames.vat_definitions, "Die verwendeten Steuersätze innerhalb der Kassenabschlüsse", pOwner)
        {
        }

        public override int GetRowCount()
        {
            throw new NotImplementedException();
        }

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
}
