/*
 * Holds Bonkopf_USt rows, the VAT amounts per receipt, imports them line by line from CSV and
 * writes them back with a header. GetControlSum totals the gross amounts of all rows. GetRowsByKey
 * collects the rows of one receipt by matching the Z_NR, Z_ERSTELLUNG, Z_KASSE_ID and BON_ID
 * values the rows carry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CsvHelper;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;


namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Bonkopf_Ust
{
    public class Bonkopf_UstTable : ADSFinVKTable<BonkopfUstRow>
    {
        public Bonkopf_UstTable(AIDEADescriptionModel pOwner) : base("Bonkopf_USt", "Umsatzsteuersätze pro Bon, aufgeteilt nach den auf der Beleg gedruckten Summe", pOwner, new List<string>()
        {
            "BON_ID",
            "BON_NETTO",
            "BON_BRUTTO",
            "BON_UST"
        },null,TableClass.Transaction)
        {
            
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(BonkopfUstRow), true);
        }

        /// <summary>
        /// Both date getters throw NotSupportedException, so this table offers no date range.
        /// </summary>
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
            var tEntries = "";
            if (Rows != null)
            {
                foreach (BonkopfUstRow tRow in Rows)
                {
                    tEntries += SerializeRowToCSV(tRow);
                }
            }

            return WriteTableHeader() + tEntries;
        }

        /// <summary>
        /// Adds GetGrossAmount of each row, where a BON_BRUTTO that fails to convert counts as 0.
        /// Gross values 1.15, 2.00 and one unreadable value total 3.15. A null Rows yields 0.
        /// </summary>
        public override decimal GetControlSum()
        {
            var tAmount = new decimal();
            if (Rows != null)
            {
                foreach (BonkopfUstRow tRow in Rows)
                {
                    tAmount += tRow.GetGrossAmount();
                }
            }
            return tAmount;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            var tBonkopfUstRow = new BonkopfUstRow(this);
            tBonkopfUstRow.AddCSVLine(pCSVLine);
            AddRow(tBonkopfUstRow);
        }



        /// <summary>
        /// Scans every row and keeps those equal in all four fields, using ordinal string
        /// comparison, so a null argument matches a null field. Several rows of one receipt can be
        /// returned. No match, or a null Rows, gives an empty list and never null.
        /// </summary>
        public List<BonkopfUstRow> GetRowsByKey(string pTranZNr, string pTranZErstellung, string pTranZKasseID, string pTranBonID)
        {
            var tList = new List<BonkopfUstRow>();
            if (Rows != null)
            {
                foreach (BonkopfUstRow tBonkopfUstRow in Rows)
                {
                    if (tBonkopfUstRow.Z_NR == pTranZNr && tBonkopfUstRow.Z_ERSTELLUNG == pTranZErstellung && tBonkopfUstRow.Z_KASSE_ID == pTranZKasseID && tBonkopfUstRow.BON_ID == pTranBonID)
                    {
                        tList.Add(tBonkopfUstRow);
                    }
                }
            }

            return tList;
        }
    }
}
