/*
 * Holds header rows for bons, one per BON_ID with BON_NR, BON_ENDE and a UMS_BRUTTO turnover. Rows
 * come in through Add or one CSV line at a time through AddCSVLine, and SerializeToCSVString
 * writes them out as CSV after the table header. GetControlSum adds up the turnover of every row.
 * The lookups scan the rows in order and return the first match: ContainsKeys and
 * GetRowByForeignKey match on the Z_ fields plus BON_ID, and GetByDateAndReceiptID matches on
 * BON_ENDE to the minute plus BON_NR.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf
{
    public class BonKopfTable : ADSFinVKTable<BonkopfRow>
    { 
        public BonKopfTable(AIDEADescriptionModel pOwner)
            : base("Bonkopf", "Aggregierte Darstellung der einzelnen Positionen eines Bons ", pOwner, new List<String>()
            {
                "BON_NR",
                "BON_TYP",
                "BON_NAME",
                "TERMINAL_ID",
                "BON_ENDE"
            }, null, TableClass.Transaction)
        {
            // KeyAttributeNames is created here if the base constructor left it null, so BON_ID is
            // always appended as a key attribute.
            if (KeyAttributeNames == null)
                KeyAttributeNames = new List<string>();

            KeyAttributeNames.Add("BON_ID");
        }


     
        /// <summary>
        /// Appends the row to Rows directly when that list exists and also passes it to AddRow,
        /// whereas AddCSVLine uses AddRow alone.
        /// </summary>
        public void Add(BonkopfRow pRow)
        {
            if (Rows != null)
                Rows.Add(pRow);

            AddRow(pRow);
        }

        

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(BonkopfRow), true);
        }

        public override DateTime GetEndDate()
        {
            DateTime lRetVal = DateTime.MinValue;

            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                }

            }

            if (lRetVal == DateTime.MinValue)
                return DateTime.MaxValue;

            return lRetVal;

        }

        public override DateTime GetStartDate()
        {
            DateTime lRetVal = DateTime.MaxValue;

            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                }

            }

            if (lRetVal == DateTime.MaxValue)
                return DateTime.MinValue;

            return lRetVal;


        }

        /// <summary>
        /// Concatenates one SerializeRowToCSV result per row in list order; a null or empty Rows
        /// list yields the header alone.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            string lRetVal ="";

            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                    lRetVal = lRetVal + SerializeRowToCSV(lRow);
                }
            }

            return WriteTableHeader() + lRetVal;
        }

        /// <summary>
        /// Each row's turnover comes from GetTurnoverAsDecimal, so an empty or unreadable
        /// UMS_BRUTTO adds 0 instead of throwing; a null Rows list gives 0.
        /// </summary>
        public override decimal GetControlSum()
        {
            decimal lRetVal = 0;

            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                    lRetVal = lRetVal + lRow.GetTurnoverAsDecimal();
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// The row is built with this table as owner, so its constructor defaults (TERMINAL_ID "0",
        /// empty KUNDE_ fields) are set before the CSV line fills it.
        /// </summary>
        public override void AddCSVLine(string pCSVLine)
        {
            BonkopfRow lRow = new BonkopfRow(this);
            lRow.AddCSVLine(pCSVLine);
            AddRow(lRow);
        }

        /// <summary>
        /// Parameters come in the order Z_KASSE_ID, Z_ERSTELLUNG, Z_NR, BON_ID, which differs from
        /// GetRowByForeignKey. All four must match with ordinal, case-sensitive string equality,
        /// and null rows are skipped.
        /// </summary>
        public bool ContainsKeys(string pZKasseID, 
            string pErstellung, 
            string pZNr, 
            string pBonID)
        {
            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                    if ((lRow != null) && 
                        (lRow.Z_NR == pZNr) && 
                        (lRow.Z_ERSTELLUNG == pErstellung) && 
                        (lRow.Z_KASSE_ID == pZKasseID)&&
                        (lRow.BON_ID== pBonID))
                    {
                        return true;
                    }
                }
            }

            return false;
        }



        /// <summary>
        /// Parses every row's BON_ENDE with the invariant culture before comparing BON_NR, so a
        /// null BON_ENDE, or one that does not fit DSFinVKTimeFormats.Normal, throws out of the
        /// search rather than being skipped. The first row that matches both minute and number is
        /// returned.
        /// </summary>
        public BonkopfRow GetByDateAndReceiptID(DateTime pHeaderDateTime,
            long pHeaderReceiptNumber)
        {
            if (Rows != null)
            {
                foreach (BonkopfRow lRow in Rows)
                {
                    DateTime lDateFromRow = DateTime.ParseExact(lRow.BON_ENDE,DSFinVKTimeFormats.Normal,System.Globalization.CultureInfo.InvariantCulture);

                    if (DateMatches(lDateFromRow, pHeaderDateTime) &&
                        (lRow.BON_NR == pHeaderReceiptNumber))
                    {
                        return lRow;
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Compares year down to minute only, ignoring seconds, fractions and DateTimeKind: a row
        /// at 14:05:59 matches a header at 14:05:00, but one at 14:06:00 does not.
        /// </summary>
        private static bool DateMatches(DateTime pRowDate,
            DateTime pHeaderDateTime)
        {
            return pRowDate.Year == pHeaderDateTime.Year
              && pRowDate.Month == pHeaderDateTime.Month
              && pRowDate.Day == pHeaderDateTime.Day
              && pRowDate.Hour == pHeaderDateTime.Hour
              && pRowDate.Minute== pHeaderDateTime.Minute;
        }

        /// <summary>
        /// Narrows the base lookup on Z_NR, Z_ERSTELLUNG and Z_KASSE_ID to the first BonkopfRow
        /// whose BON_ID matches exactly, or null when none does.
        /// </summary>
        public BonkopfRow GetRowByForeignKey(string pZNr,
            string pZErstellung,
            string pZKasseID,
            string pBonID)
        {
          
                List<ADSFinVKRow> tmpRetVal = GetRowsByForeignKeys(pZNr, pZErstellung, pZKasseID);             

               foreach (ADSFinVKRow lRow in tmpRetVal)
                {
                    if (lRow is BonkopfRow lRowReal && (lRowReal.BON_ID == pBonID))
                    {
                        return lRowReal;
                    }
                }            

            return null;
        }
    }

    


}
