/*
 * Holds one payment total of a closing for a single currency, and a list type that finds and
 * updates such totals by currency code. A row keeps the code and the amount as strings mapped to
 * CSV columns and converts the amount to decimal when asked. The list filters its rows by exact
 * code and adds an amount to the first match, writing the sum back through SetPropertyByName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.General.StatusReporting;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using CsvHelper.Configuration.Attributes;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Währung.Rows
{
    public class Z_WahrungRow : ADSFinVKRow
    {
        /// <summary>
        /// Index sets the zero-based CSV column that CsvHelper maps to this property; columns 0 to
        /// 2 are not mapped in this class.
        /// </summary>
        [Index(3)]
        public string? ZAHLART_WAEH { get; set; }

        [Index(4)]
        public string? ZAHLART_BETRAG_WAEH { get; set; }

        public Z_WahrungRow(AIDEADescriptionTable pOwner) : base(pOwner)
        {
        }

        /// <summary>
        /// Parses the stored string on every call, so a changed ZAHLART_BETRAG_WAEH is seen at
        /// once.
        /// </summary>
        public decimal GetAmountAsDecimal()
        {
            return ConvertHelper.StringToDecimal3(this.ZAHLART_BETRAG_WAEH);
        }

        public override string ToString()
        {
            return base.ToString() + "\n" + ZAHLART_WAEH + " " + ZAHLART_BETRAG_WAEH;
        }
    }

    public class Z_WahrungRows : List<Z_WahrungRow>
    {
        /// <summary>
        /// Get all currencies with a certain currency code 
        /// </summary>
        /// <param name="pCode"></param>
        /// <returns></returns>
        public Z_WahrungRows GetByCurrency(string pCode)
        {
            // Returns a new list holding the same row objects, so changes made through it show in
            // this list too. The code comparison is exact and case-sensitive, and an empty result
            // means no match.
            Z_WahrungRows result = new Z_WahrungRows();
            foreach (Z_WahrungRow row in this)
            {
                if (row.ZAHLART_WAEH == pCode)
                {
                    result.Add(row);
                }
            }

            return result;
        }

        /// <summary>
        /// After doing a GetByCurrency() Function call, use the Object to call this function Add a value to the
        /// first Row with a certain currency code.
        /// </summary>
        /// <param name="pCurrency"></param>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddValueToCurrency(string pCurrency, decimal pAmount)
        {
            Z_WahrungRows rows = GetByCurrency(pCurrency);
            if (rows == null || rows.Count < 1)
            {
                throw new InvalidOperationException();
            }

            // Only the first matching row is updated; for example, a stored 10.00 plus a pAmount
            // of 2.50 is written back as 12.50.
            Z_WahrungRow? first = rows[0];
            if (first == null)
            {
                throw new InvalidOperationException();
            }

            decimal value = first.GetAmountAsDecimal();
            value += pAmount;
            first.SetPropertyByName("ZAHLART_BETRAG_WAEH", value);
        }
    }
}
