/*
 * Holds rows that split a bon's amounts by ZAHLART_TYP and ZAHLART_NAME. It fills them from CSV
 * lines, writes them back as CSV after the header, and reports their base-currency total as the
 * control sum. Most queries scan Rows linearly with exact string equality; the foreign-key
 * overloads instead start from the base lookup on Z_NR, Z_ERSTELLUNG and Z_KASSE_ID and then
 * filter further. Amounts are read through GetBaseCurrencyAmountAsDecimal, so an empty or
 * unreadable BASISWAEH_BETRAG counts as 0 wherever it is summed. Both date getters return
 * default(DateTime).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Payment.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf.Rows;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten
{
    public class BonKopf_ZahlartenTable : ADSFinVKTable<BonKopf_ZahlartRow>
    {
        public BonKopf_ZahlartenTable(AIDEADescriptionModel pOwner)

            : base(@"Bonkopf_Zahlarten","Enthält die Beträge einer Transaktion gruppiert nach Zahlarten", pOwner, null, null, TableClass.Transaction)
        {
            // No column list is passed to the base constructor, and BON_ID is the only key
            // attribute added here.
            AddKeyAttribute("BON_ID");
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(BonKopf_ZahlartRow), true);
        }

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
            string lRetVal = "";

            if (Rows != null)
            {
                foreach (BonKopf_ZahlartRow lRow in Rows)
                {
                    lRetVal = lRetVal + SerializeRowToCSV(lRow);
                }
            }

            return WriteTableHeader() + lRetVal;
        }

        /// <summary>
        /// Sums BASISWAEH_BETRAG over all rows whatever their Z_ values; ZAHLWAEH_BETRAG is not
        /// counted.
        /// </summary>
        public override decimal GetControlSum()
        {
            decimal lRetVal = 0;

            if (Rows != null)
            {
                foreach (BonKopf_ZahlartRow lRow in Rows)
                {
                    lRetVal = lRetVal + lRow.GetBaseCurrencyAmountAsDecimal();
                }
            }

            return lRetVal;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            BonKopf_ZahlartRow lRow = new BonKopf_ZahlartRow(this);
            lRow.AddCSVLine(pCSVLine);
            AddRow(lRow);
        }

        /// <summary>
        /// Matches on Z_NR alone, so rows with the same Z_NR but a different Z_KASSE_ID or
        /// Z_ERSTELLUNG are all returned. The result is an empty list when nothing matches or Rows
        /// is null.
        /// </summary>
        public List<BonKopf_ZahlartRow> GetRowsByCPCNumber(string pZID)
        {
            List<BonKopf_ZahlartRow> lRetVal = new List<BonKopf_ZahlartRow>();
            if (Rows != null)
            {
                foreach (BonKopf_ZahlartRow lRow in Rows)
                {
                    if (lRow.Z_NR == pZID)
                    {
                        lRetVal.Add(lRow);
                    }
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Skips rows whose ZAHLART_TYP is empty or rejected by Enum.Parse. The parse is
        /// case-sensitive and also accepts numeric strings, so a numeric ZAHLART_TYP is compared by
        /// its underlying value.
        /// </summary>
        public List<BonKopf_ZahlartRow> GetRowsByPaymentType(ZahlartTyp pType)
        {
            List<BonKopf_ZahlartRow> lRetVal = new List<BonKopf_ZahlartRow>();

            if (Rows != null)
            {
                foreach (BonKopf_ZahlartRow lRow in Rows)
                {
                    String lTypStr = lRow.ZAHLART_TYP;

                    ZahlartTyp lTypEnumVal;

                    try
                    {
                        if (String.IsNullOrEmpty(lTypStr))
                            continue;

                        lTypEnumVal = (ZahlartTyp)Enum.Parse(typeof(ZahlartTyp), lTypStr);

                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    if (lTypEnumVal == pType)
                    {
                        lRetVal.Add(lRow);
                    }
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Keeps every row from the base lookup on Z_NR, Z_ERSTELLUNG and Z_KASSE_ID whose BON_ID
        /// matches exactly, and returns an empty list rather than null.
        /// </summary>
        public List<ADSFinVKRow> GetRowsByForeignKeys(string pZNr,
            string pErstellung,
            string pZKasseID,
            string pBonID)
        {
            List<ADSFinVKRow> lRetVal = new List<ADSFinVKRow>();

            List<ADSFinVKRow> tmpRetVal = GetRowsByForeignKeys(pZNr, pErstellung, pZKasseID);

            if (tmpRetVal != null)
            {
                foreach (ADSFinVKRow lRow in tmpRetVal)
                {
                    if (lRow is BonKopf_ZahlartRow lRowReal && (lRowReal.BON_ID == pBonID))
                    {
                        lRetVal.Add(lRowReal);
                    }
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Uses the same base lookup but filters on ZAHLART_NAME and ZAHLART_TYP instead of BON_ID,
        /// so rows for all BON_ID values under those Z_ keys are returned. A null argument matches
        /// only null fields.
        /// </summary>
        public List<ADSFinVKRow> GetRowsByForeignKeys(string pZNr,
            string pErstellung,
            string pZKasseID,
            string pZahlartName,
            string pZahlartTyp)
        {
            List<ADSFinVKRow> lRetVal = new List<ADSFinVKRow>();

            List<ADSFinVKRow> tmpRetVal = GetRowsByForeignKeys(pZNr, pErstellung, pZKasseID);

            if (tmpRetVal != null)
            {
                foreach (ADSFinVKRow lRow in tmpRetVal)
                {
                    if (lRow is BonKopf_ZahlartRow lRowReal)
                    {
                        if ((lRowReal.ZAHLART_NAME == pZahlartName) && (lRowReal.ZAHLART_TYP == pZahlartTyp))
                        {
                            lRetVal.Add(lRowReal);
                        }
                    }
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// The three Z_ arguments must match exactly, while a null pZahlartTyp or pZahlartName
        /// turns that filter off. An empty string is not null and matches only empty fields. For
        /// example, with pZahlartTyp null and pZahlartName "X", rows of any ZAHLART_TYP named "X"
        /// are summed.
        /// </summary>
        public decimal SumUpByCashpointClosingAndPaymentTypeName(string pZNr,
            string pZErstellung,
            string ZKasseID,
            string pZahlartTyp = null,
            string pZahlartName = null)
        {
            decimal lRetVal = 0;

            if (Rows != null)
            {
                foreach (BonKopf_ZahlartRow lRow in Rows)
                {
                    if (lRow.Z_NR != pZNr)
                        continue;

                    if (lRow.Z_ERSTELLUNG != pZErstellung)
                        continue;

                    if (lRow.Z_KASSE_ID != ZKasseID)
                        continue;

                    if (pZahlartTyp != null)
                    {
                        if (lRow.ZAHLART_TYP != pZahlartTyp)
                            continue;
                    }

                    if (pZahlartName != null)
                    {
                        if (lRow.ZAHLART_NAME != pZahlartName)
                            continue;
                    }

                    decimal lValue  = 0;

                    // Empty or unreadable amounts count as 0, as in GetControlSum; a comma or a
                    // dot is read as the decimal separator on every machine.
                    if(!String.IsNullOrEmpty(lRow.BASISWAEH_BETRAG))
                    {
                        lValue = lRow.GetBaseCurrencyAmountAsDecimal();
                    }

                    lRetVal = lRetVal + lValue;
                }
            }

            return lRetVal;
        }

        /// <summary>
        /// Scans Rows directly instead of using the base lookup, and all four values must match.
        /// Unlike the other queries, it returns null rather than an empty list when Rows is null.
        /// </summary>
        public List<BonKopf_ZahlartRow> GetRowsByKeys(string pTranZNr,
            string pTranZErstellung,
            string pTranZKasseID,
            string pTranBonID)
        {
            List<BonKopf_ZahlartRow> lRetVal = null;

            if(Rows != null)
            {
                lRetVal = new List<BonKopf_ZahlartRow>();

                foreach(BonKopf_ZahlartRow lRow in Rows)
                {
                    if((lRow.BON_ID == pTranBonID) && (lRow.Z_NR == pTranZNr) && (lRow.Z_ERSTELLUNG == pTranZErstellung) && (lRow.Z_KASSE_ID == pTranZKasseID))
                    {
                        lRetVal.Add(lRow);
                    }
                }
            }

            return lRetVal;
        }
    }
}
