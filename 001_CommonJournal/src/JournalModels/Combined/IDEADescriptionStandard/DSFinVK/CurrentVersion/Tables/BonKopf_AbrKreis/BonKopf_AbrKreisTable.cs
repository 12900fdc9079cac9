/*
 * Holds rows that pair a BON_ID with one ABRECHNUNGSKREIS value, and a BON_ID may appear in
 * several rows. The rows are serialized as CSV after the table header. The table carries no dates
 * or amounts: GetStartDate and GetEndDate return default(DateTime), which equals
 * DateTime.MinValue, and GetControlSum returns 0. The four-argument GetRowsByForeignKeys narrows
 * the base three-key lookup down to one BON_ID.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.AllocationGroups.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_AbrKreis
{
    public class BonKopf_AbrKreisTable : ADSFinVKTable<BonKopf_AbrKreisRow>
    {
        public BonKopf_AbrKreisTable(AIDEADescriptionModel pOwner)

            : base("Bonkopf_AbrKreis", "Enthält die Abrechungskreise, die innerhalb einer Transaction aufgetreten sein können. Die Zuordnung geschieht über cash_point_closing_numbewr und sequence_number. Eine Transaktion kann mehrere Abrechungskklreise beinhalten, jeder Abrechungskreis wird als eigene Zeile dargestellt", pOwner, new List<String>
            {
                "BON_ID",
                "ABRECHNUNGSKREIS"
            }, null, TableClass.Transaction)
        {
            // Registers both columns as key attributes; the same two names are also passed to the
            // base constructor.
            AddKeyAttribute("BON_ID");
            AddKeyAttribute("ABRECHNUNGSKREIS");
        }



        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(AllocationGroupRow), true);
        }

        public override DateTime GetEndDate()
        {
            return new DateTime();
        }

        public override DateTime GetStartDate()
        {
            return new DateTime();
        }

        /// <summary>
        /// Rows are concatenated in list order after the header; a null or empty Rows list yields
        /// the header alone.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            string lRetVal = "";

            if (Rows != null)
            {
                foreach (BonKopf_AbrKreisRow lRow in Rows)
                {
                    lRetVal = lRetVal + SerializeRowToCSV(lRow);
                }
            }

            return WriteTableHeader() + lRetVal;
        }

        public override decimal GetControlSum()
        {
            return 0;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            BonKopf_AbrKreisRow lRow = new BonKopf_AbrKreisRow(this);
            lRow.AddCSVLine(pCSVLine);
            AddRow(lRow);
        }

        /// <summary>
        /// Returns every row from the base lookup on Z_NR, Z_ERSTELLUNG and Z_KASSE_ID whose BON_ID
        /// matches exactly, which may be several. A null base result gives an empty list, and the
        /// method never returns null.
        /// </summary>
        public List<ADSFinVKRow> GetRowsByForeignKeys(string pReceiptRowZNr,
            string pReceiptRowZErstellung,
            string pReceiptRowZKasseID,
            string pReceiptRowBonID)
        {
            List<ADSFinVKRow> lRetVal = new List<ADSFinVKRow>();

            List<ADSFinVKRow> tmpRetVal = GetRowsByForeignKeys(pReceiptRowZNr, pReceiptRowZErstellung, pReceiptRowZKasseID);

            if (tmpRetVal != null)
            {
                foreach (ADSFinVKRow lRow in tmpRetVal)
                {
                    if (lRow is BonKopf_AbrKreisRow lRowReal && (lRowReal.BON_ID == pReceiptRowBonID))
                    {
                        lRetVal.Add(lRowReal);
                    }
                }
            }

            return lRetVal;
        }
    }
}
