/*
 * Holds the tax breakdown of transaction line items as BonPosUstRow objects. Rows are parsed from
 * CSV lines and written back after the table header. The control sum adds every row's gross
 * amount. GetTaxesByPositionRow links a BonPosRow from the line-item table to its tax rows by
 * BON_ID and POS_ZEILE. GetRowsByForeignKeys narrows by the Z keys through the base lookup and
 * then by BON_ID.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosUST
{
    public class BonPos_UstTable : ADSFinVKTable<BonPosUstRow>
    {
        #region Constructor

        public BonPos_UstTable(AIDEADescriptionModel pOwner)
            : base("Bonpos_USt", 
            "Enthält die Umsatzsteuerbeträge einer Transaktions-Position", 
            pOwner,
            new List<string>(),
            null,
            TableClass.TransactionDetails)
        {
            // The key is BON_ID, POS_ZEILE and UST_SCHLUESSEL, so one line item can have several
            // tax rows that differ in UST_SCHLUESSEL.
            AddKeyAttribute("BON_ID");
            AddKeyAttribute("POS_ZEILE");
            AddKeyAttribute("UST_SCHLUESSEL");
        }

        #endregion //Constructor

        #region Implementation of Abstract

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(BonPosUstRow), true);
        }

        public override DateTime GetEndDate()
        {
            return DateTime.MinValue;
        }

        public override DateTime GetStartDate()
        {
            return DateTime.MinValue;
        }

        /// <summary>
        /// With null Rows only the header from WriteTableHeader is returned.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            string rResult = "";
            if (this.Rows != null)
            {
                foreach (BonPosUstRow row in this.Rows)
                {
                    rResult += SerializeRowToCSV(row);
                }
            }

            return this.WriteTableHeader() + rResult;
        }

        public override decimal GetControlSum()
        {
            // Sums the gross amount of each row, not the net or tax amount; for example, rows
            // converting to 11.9 and 5.35 give 17.25. Null Rows gives 0.
            decimal rResult = 0;
            if (this.Rows != null)
            {
                foreach (BonPosUstRow row in this.Rows)
                {
                    rResult += row.GetGrossAmountAsDecimal();
                }
            }
            return rResult;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            BonPosUstRow row = new BonPosUstRow(this);
            // The empty check only skips parsing; the row is still added with unset properties.
            if (!string.IsNullOrEmpty(pCSVLine))
            {
                row.AddCSVLine(pCSVLine);
            }
            this.AddRow(row);
        }

        #endregion //Implementation of Abstract

        #region Get*
        public List<BonPosUstRow> GetTaxesByPositionRow(BonPosRow pPOS)
        {
            // A null position row throws ArgumentNullException before any search; a position with
            // no matching tax rows returns an empty list.
            if (pPOS == null)
            {
                throw new ArgumentNullException();
            }

            List<BonPosUstRow> rResult = new List<BonPosUstRow>();
            if (this.Rows != null)
            {
                foreach (var bonPosUstRow in Rows)
                {
                    if (
                        (bonPosUstRow.BON_ID == pPOS.BON_ID)
                        && (bonPosUstRow.POS_ZEILE == pPOS.POS_ZEILE)
                    )
                    {
                        rResult.Add(bonPosUstRow);
                    }
                }
            }
            
            return rResult;
        }

        #endregion //Get*

        #region GetRowsByForeignKeys

        public IEnumerable<ADSFinVKRow> GetRowsByForeignKeys(string pReceiptRowZNr, string pReceiptRowZErstellung, string pReceiptRowZKasseID, string pReceiptRowBonID)
        {
            List<ADSFinVKRow> rResult = new List<ADSFinVKRow>();
            // Keeps rows that match the three Z keys through the base lookup and whose BON_ID
            // equals pReceiptRowBonID; the returned sequence is a new list.
            foreach (ADSFinVKRow adsFinVkRow in GetRowsByForeignKeys(pReceiptRowZNr, pReceiptRowZErstellung, pReceiptRowZKasseID))
            {
                var convertedRow = adsFinVkRow as BonPosUstRow;
                if ((convertedRow != null) && (convertedRow.BON_ID == pReceiptRowBonID))
                {
                    rResult.Add(convertedRow);
                }
            }
            return rResult;
        }

        #endregion //GetRowsByForeignKeys
    }
}
