/*
 * Holds the line items of transactions as BonPosRow objects and answers sums and lookups over
 * them. Rows come in through AddCSVLine, which builds a BonPosRow owned by this table, lets the
 * row parse itself and appends it. SerializeToCSVString writes the rows back after the table
 * header. The sum methods multiply each row's converted quantity by its converted item price,
 * either over all rows or over the rows with one BON_ID. The four- and six-argument lookups first
 * narrow rows by the three Z keys through the base three-argument lookup, then filter on further
 * row fields.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable.Rows;
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Metadata;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonPosTable
{
    public class BonPosTable : ADSFinVKTable<BonPosRow>
    {
        #region Constructor

        /// <summary>
        /// The table is registered as "Bonpos" with TableClass.TransactionDetails, and six column
        /// names are passed to the base; the tax table passes an empty list in the same place.
        /// </summary>
        public BonPosTable(AIDEADescriptionModel pOwner) : base("Bonpos", "Positionssätze einer Transaktion", pOwner, new List<string>() { "ARTIKELTEXT", "GV_TYP", "INHAUS", "P_STORNO", "MENGE", "STK_BR"  }, null, TableClass.TransactionDetails)
        {
            // These key attributes feed GetKeyAttributesValuesAsString on each row, which writes
            // one value per name in the order KeyAttributeNames yields them.
            AddKeyAttribute("POS_ZEILE");
            AddKeyAttribute("BON_ID");
        }

        #endregion //Constructor

        #region Implementation of Abstract

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            // The column list is taken from the BonPosRow type through the base helper, not from
            // row instances, so it is the same for an empty table.
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(BonPosRow), true);
        }

        #endregion //Implementation of Abstract

        #region Get*
        /// <summary>
        /// Gets the total sum (amount*itemprice).
        /// </summary>
        /// <returns>The total sum (amount*itemprice)</returns>
        public decimal GetTotalSum()
        {
            // Each row adds quantity times item price; for example, rows converting to 2 × 1.5 and
            // 1 × 4 give 3 + 4 = 7. Null Rows gives 0.
            decimal rResult = 0;
            if (this.Rows != null)
            {
                foreach (BonPosRow bonPosRow in Rows)
                {
                    decimal bonPosAmount = bonPosRow.GetAmountAsDecimal();
                    decimal bonPosItemPrice = bonPosRow.GetItemPriceAsDecimal();
                    rResult += bonPosAmount * bonPosItemPrice;
                }
            }
            
            return rResult;
        }

        /// <summary>
        /// Both date bounds are fixed at DateTime.MinValue, whatever the rows hold.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return DateTime.MinValue;
        }

        public override DateTime GetStartDate()
        {
            return DateTime.MinValue;
        }

        protected override string SerializeToCSVString()
        {
            // Rows are appended in Rows order after the header from WriteTableHeader; with null
            // Rows only the header is returned.
            string rResult = "";
            if (this.Rows != null)
            {
                foreach (BonPosRow row in this.Rows)
                {
                    rResult += SerializeRowToCSV(row);
                }
            }

            return this.WriteTableHeader() + rResult;
        }

        public override decimal GetControlSum()
        {
            // Gives the same total as GetTotalSum, since GetValueAsDecimal also multiplies the
            // converted quantity by the converted item price.
            decimal rResult = 0;
            if (this.Rows != null)
            {
                foreach (BonPosRow bonPosRow in this.Rows)
                {
                    rResult += bonPosRow.GetValueAsDecimal();
                }
            }

            return rResult;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            // The row is added even for an empty line, because ADSFinVKRow.AddCSVLine returns
            // early on null or empty text and leaves the row's properties unset.
            BonPosRow row = new BonPosRow(this);
            row.AddCSVLine(pCSVLine);
            this.AddRow(row);
        }
        
        #endregion //Get*

        #region GetRowsByForeignKeys

        /// <summary>
        /// Gets the Bon-Pos-Rows on Foreign Keys
        /// </summary>
        /// <param name="Z_NR"></param>
        /// <param name="Z_ERSTELLUNG"></param>
        /// <param name="Z_KASSE_ID"></param>
        /// <param name="BonID"></param>
        /// <returns>Bon-Pos-Rows or an empty list</returns>
        public List<ADSFinVKRow> GetRowsByForeignKeys(string Z_NR, string Z_ERSTELLUNG, string Z_KASSE_ID, string BonID)
        {
            // Narrows by the three Z keys first through the base overload, then keeps only
            // BonPosRow entries whose BON_ID equals BonID by ordinal string comparison; a null
            // result from the base becomes an empty list.
            List<ADSFinVKRow> rResult = new List<ADSFinVKRow>();
            List<ADSFinVKRow> potentialRows = GetRowsByForeignKeys(Z_NR, Z_ERSTELLUNG, Z_KASSE_ID);
            if (potentialRows != null)
            {
                foreach (ADSFinVKRow adsFinVkRow in potentialRows)
                {
                    BonPosRow bonPosRow = adsFinVkRow as BonPosRow;
                    if ((bonPosRow != null) && (bonPosRow.BON_ID == BonID))
                    {
                        rResult.Add(adsFinVkRow);
                    }
                }
            }
            
            return rResult;
        }

        public List<ADSFinVKRow> GetRowsByForeignKeys(string Z_NR, string Z_ERSTELLUNG, string Z_KASSE_ID, string GvType, string GVname, int pAgenturID)
        {
            // Same Z-key narrowing, then all three of GV_TYP, GV_NAME and AGENTUR_ID must match
            // exactly; the two string fields compare case-sensitively.
            List<ADSFinVKRow> rResult = new List<ADSFinVKRow>();
            List<ADSFinVKRow> potentialRows = GetRowsByForeignKeys(Z_NR, Z_ERSTELLUNG, Z_KASSE_ID);
            if (potentialRows != null)
            {
                foreach (ADSFinVKRow adsFinVkRow in potentialRows)
                {
                    BonPosRow bonPosRow = adsFinVkRow as BonPosRow;
                    if ((bonPosRow != null) && (bonPosRow.GV_TYP == GvType) && (bonPosRow.GV_NAME == GVname) && (bonPosRow.AGENTUR_ID == pAgenturID))
                    {
                        rResult.Add(adsFinVkRow);
                    }
                }
            }

            return rResult;
        }
        #endregion //GetRowsByForeignKeys

        #region GetRowsByKeys
        /// <summary>
        /// Gets the sum (amount*itemprice) of all rows of the given transaction.
        /// </summary>
        /// <param name="pTransactionRowBonID"></param>
        /// <returns></returns>
        public decimal GetSumByTransactionID(string pTransactionRowBonID)
        {
            // Unlike the key lookups, this matches on BON_ID alone and ignores the Z keys, so rows
            // with the same BON_ID under different Z values are summed together. Example: two
            // matching rows converting to 3 × 2 and 1 × 0.5 give 6.5.
            decimal rResult = 0;
            if (this.Rows != null)
            {
                foreach (BonPosRow row in this.Rows)
                {
                    if (
                        (row.BON_ID != pTransactionRowBonID)
                    )
                    {
                        continue;
                    }

                    decimal amount = row.GetAmountAsDecimal();
                    decimal itemPrice = row.GetItemPriceAsDecimal();
                    rResult += amount * itemPrice;
                }
            }

            return rResult;
        }

        public List<BonPosRow> GetRowsByKeys(string pTransactionZNr, string pTransactionZErstellung, string pTransactionZKasseID, string pTransactionBonID)
        {
            // Delegates to the four-argument GetRowsByForeignKeys and casts each result back to
            // BonPosRow; that lookup only returns BonPosRow entries, so the cast keeps every row.
            List<BonPosRow> rResult = new List<BonPosRow>();
            List<ADSFinVKRow> potentialAccountEntries = GetRowsByForeignKeys(pTransactionZNr, pTransactionZErstellung, pTransactionZKasseID, pTransactionBonID);
            if (potentialAccountEntries != null)
            {
                foreach (ADSFinVKRow adsFinVkRow in potentialAccountEntries)
                {
                    BonPosRow row = adsFinVkRow as BonPosRow;
                    rResult.Add(row);
                }
            }

            return rResult;
        }
        #endregion //GetRowsByKeys
    }
}
