/*
 * Keeps the per-closing currency totals of payments and builds them from payment rows.
 * Aggregate2CPC takes the rows of one closing, matched by register id and closing number. For each
 * payment row it either adds the foreign-currency amount to the row with the same currency code or
 * creates a new row. A new row goes both into the table and into the local list, so later payments
 * in that currency during the same call are merged into it. Add does the same for a single amount,
 * matching with ContainsKeys. The control sum adds every row's amount across all currencies, and
 * the table reports no start or end date.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.General.StatusReporting;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung
{
    public class Z_WahrungTable : ADSFinVKTable<Z_WahrungRow>
    {
        public Z_WahrungTable(AIDEADescriptionModel? pOwner) : base("Z_Waehrungen",
            "Enthält die Zahlarten, qualifiziert nach Währungen", pOwner,
            new List<string>() { "ZAHLART_BETRAG_WAEH", "ZAHLART_WAEH" },
            null, TableClass.AccountableData)
        {
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(Z_WahrungRow), true);
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue; this table has no date range of its own.
        /// </summary>
        public override DateTime GetEndDate()
        {
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // The header is written even when there are no rows, so an empty table yields just the
            // header.
            string rowsString = "";
            if (Rows != null)
            {
                foreach (Z_WahrungRow row in Rows)
                {
                    rowsString += SerializeRowToCSV(row);
                }
            }

            return WriteTableHeader() + rowsString;
        }

        public override decimal GetControlSum()
        {
            // Amounts of different currencies are simply added: rows of EUR 10.00 and USD 5.00
            // give 15.00.
            decimal result = decimal.Zero;
            if (Rows != null)
            {
                foreach (Z_WahrungRow row in Rows)
                {
                    result += row.GetAmountAsDecimal();
                }
            }

            return result;
        }

        /// <summary>
        /// Add new Z_WahrungRow and add values to existing ZAHLART_WAEH (Currency codes).
        /// </summary>
        /// <param name="pCurrencyCode"></param>
        /// <param name="pCurrencyAmount"></param>
        public void Add(string pCurrencyCode, decimal pCurrencyAmount, StammabschlussRow pCPC)
        {
            // This lookup matches the closing with ContainsKeys. GetRowsByCPC, used by
            // Aggregate2CPC, compares only Z_NR and Z_KASSE_ID.
            Z_WahrungRow? existingRow = GetByCurrencyCode(pCurrencyCode, pCPC);
            if (existingRow == null)
            {
                // New row
                Z_WahrungRow newRow = new Z_WahrungRow(this)
                {
                    ZAHLART_BETRAG_WAEH = pCurrencyAmount.ToString("F2"),
                    ZAHLART_WAEH = pCurrencyCode,
                    Z_KASSE_ID = pCPC.Z_KASSE_ID,
                    Z_ERSTELLUNG = pCPC.Z_ERSTELLUNG,
                    Z_NR = pCPC.Z_NR
                };
                // The new row holds the amount formatted with F2, that is two decimals with the
                // current culture's separator; for example, 7.5 becomes "7.50" or "7,50".
                Add(newRow);
            }
            else
            {
                // Add value to existing row
                existingRow.ZAHLART_BETRAG_WAEH = (existingRow.GetAmountAsDecimal() + pCurrencyAmount).ToString("F2");
            }
        }

        private Z_WahrungRow? GetByCurrencyCode(string pCode, StammabschlussRow pCPC)
        {
            if (Rows != null)
            {
                foreach (Z_WahrungRow row in Rows)
                {
                    if (row.ZAHLART_WAEH == pCode && row.ContainsKeys(pCPC))
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Creates the row list on first use, so adding to a table that has no rows yet does not
        /// fail.
        /// </summary>
        private void Add(Z_WahrungRow pRow)
        {
            if (Rows == null)
            {
                Rows = new Z_WahrungRows();
            }

            Rows.Add(pRow);
        }

        /// <summary>
        /// Parses the line into a new row, then hands it to the base AddRow.
        /// </summary>
        public override void AddCSVLine(string pCSVLine)
        {
            Z_WahrungRow newRow = new Z_WahrungRow(this);
            newRow.AddCSVLine(pCSVLine);
            AddRow(newRow);
        }

        /// <summary>
        /// Worked example: with no rows yet for this closing, payments of EUR 10.00, USD 5.00 and
        /// EUR 2.50 give two rows, EUR 12.50 and USD 5.00.
        /// </summary>
        public void Aggregate2CPC(StammabschlussRow? pCPC, List<BonKopf_ZahlartRow> pPaymentRows)
        {
            if (pCPC == null)
            {
                throw new ArgumentNullException();
            }

            if (pPaymentRows == null)
            {
                throw new ArgumentNullException();
            }

            // Rows are gathered by register and closing number, so each closing keeps its own
            // currency totals.
            Z_WahrungRows zCurrenciesByCPC = GetRowsByCPC(pCPC);

            if (zCurrenciesByCPC == null)
            {
                zCurrenciesByCPC = new Z_WahrungRows();
            }

            foreach (BonKopf_ZahlartRow? paymentRow in pPaymentRows)
            {
                if (paymentRow != null)
                {
                    string currency = paymentRow.ZAHLWAEH_CODE;
                    decimal amount = paymentRow.GetForeignCurrencyAmountAsDecimal();
                    // zRows shares its row objects with the table, so AddValueToCurrency on it
                    // changes the table's own row.
                    Z_WahrungRows zRows = zCurrenciesByCPC.GetByCurrency(currency);
                    if (zRows == null || zRows.Count == 0)
                    {
                        // New
                        Z_WahrungRow newRow = new Z_WahrungRow(this)
                        {
                            ZAHLART_WAEH = currency,
                            Z_NR = pCPC.Z_NR,
                            Z_KASSE_ID = pCPC.Z_KASSE_ID,
                            Z_ERSTELLUNG = pCPC.Z_ERSTELLUNG
                        };
                        // The amount is set through SetPropertyByName from a decimal, while Add
                        // formats the string with F2 itself.
                        newRow.SetPropertyByName("ZAHLART_BETRAG_WAEH", amount);
                        Add(newRow);
                        // Also added locally because zCurrenciesByCPC is a separate list; without
                        // this, the next payment in the same currency would create a second row.
                        zCurrenciesByCPC.Add(newRow);
                    }
                    else
                    {
                        // existing
                        try
                        {
                            zRows.AddValueToCurrency(currency, amount);
                            if (zRows.Count >= 2)
                            {
                                Console.WriteLine();
                            }
                        }
                        catch (Exception e)
                        {
                            // A failed addition is logged and skipped, leaving that currency's
                            // total unchanged, and the loop goes on with the next payment row.
                            AStatusReportingComponent.Log.Error("Error adding currency: " + currency + " " + amount,
                                e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get Z Values for a certain CPC
        /// </summary>
        /// <param name="pCPC"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentNullException"></exception>
        private Z_WahrungRows GetRowsByCPC(StammabschlussRow? pCPC)
        {
            // Unlike ContainsKeys in Add, this compares only Z_NR and Z_KASSE_ID, not
            // Z_ERSTELLUNG.
            if (pCPC == null)
            {
                throw new ArgumentNullException();
            }

            Z_WahrungRows result = new Z_WahrungRows();
            if (Rows != null)
            {
                foreach (Z_WahrungRow row in Rows)
                {
                    if (row.Z_NR == pCPC.Z_NR && row.Z_KASSE_ID == pCPC.Z_KASSE_ID)
                    {
                        result.Add(row);
                    }
                }
            }

            return result;
        }
    }
}
