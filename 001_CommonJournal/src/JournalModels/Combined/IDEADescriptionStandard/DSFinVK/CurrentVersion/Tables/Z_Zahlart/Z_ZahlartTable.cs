/*
 * Keeps the payment totals of closings, one row per closing, payment type and payment name, and
 * builds them from payment rows. Aggregate2CPC looks up each payment row's type and name under the
 * given closing. If a row is found, the payment's ZAHLWAEH_BETRAG is added to it; otherwise a new
 * row is created with that amount and the closing's keys. The control sum adds the amounts of all
 * rows, and the row class counts empty or unreadable amounts as zero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.BonKopf_Zahlarten.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Stamm_Abschluss.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.Helper.Converter;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.Z_Zahlart
{
    public class Z_ZahlartTable : ADSFinVKTable<Z_ZahlartRow>
    {
        /// <summary>
        /// Only ZAHLART_TYP is given in the column list, although GetByPaymentTypePaymentName
        /// matches rows on both type and name.
        /// </summary>
        public Z_ZahlartTable(AIDEADescriptionModel? pOwner) : base("Z_Zahlart",
            "Enthält die Zahlberträge eines Kassenaschlusses, qualifiziert nach Zahlarten", pOwner,
            new List<string> { "ZAHLART_TYP" }, null, TableClass.AccountableData)
        {
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(Z_ZahlartRow), true);
        }

        /// <summary>
        /// Returns DateTime.MinValue, since this table has no date range of its own.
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
            string rowsString = "";
            if (Rows != null)
            {
                foreach (Z_ZahlartRow row in Rows)
                {
                    rowsString += SerializeRowToCSV(row);
                }
            }

            return WriteTableHeader() + rowsString;
        }

        /// <summary>
        /// Rows with empty or unparsable amounts add zero, because the row's GetAmountAsDecimal
        /// catches those cases.
        /// </summary>
        public override decimal GetControlSum()
        {
            decimal result = decimal.Zero;
            if (Rows != null)
            {
                foreach (Z_ZahlartRow row in Rows)
                {
                    result += row.GetAmountAsDecimal();
                }
            }

            return result;
        }

        public override void AddCSVLine(string pCSVLine)
        {
            Z_ZahlartRow newRow = new Z_ZahlartRow(this);
            newRow.AddCSVLine(pCSVLine);
            AddRow(newRow);
        }


        /// <summary>
        /// Get Payment row for a certain CPC, payment type and name combination 
        /// </summary>
        /// <param name="pCPC"></param>
        /// <param name="pType"></param>
        /// <param name="pName"></param>
        /// <returns></returns>
        public Z_ZahlartRow? GetByPaymentTypePaymentName(StammabschlussRow? pCPC, string pType, string pName)
        {
            // Without a closing no row can match, so Aggregate2CPC then creates a new row for each
            // payment row.
            if (pCPC == null)
            {
                return null;
            }

            if (Rows != null)
            {
                foreach (Z_ZahlartRow row in Rows)
                {
                    // Name and type are compared with ==, which is exact and case-sensitive; the
                    // first row meeting all five conditions is returned.
                    if (row.ContainsKeys(pCPC.Z_KASSE_ID, pCPC.Z_ERSTELLUNG, pCPC.Z_NR)
                        && row.ZAHLART_NAME == pName
                        && row.ZAHLART_TYP == pType)
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A null pPaymentRows does nothing. A null pCPC still adds rows, but leaves their Z_NR,
        /// Z_ERSTELLUNG and Z_KASSE_ID unset.
        /// </summary>
        public void Aggregate2CPC(StammabschlussRow? pCPC,
            List<BonKopf_ZahlartRow> pPaymentRows)
        {
            if (pPaymentRows != null)
            {
                foreach (BonKopf_ZahlartRow? row in pPaymentRows)
                {
                    if (row != null)
                    {
                        string paymentType = row.ZAHLART_TYP;
                        string paymentName = row.ZAHLART_NAME;
                        
                        Z_ZahlartRow? zPaymentTypeAndName = GetByPaymentTypePaymentName(pCPC, paymentType, paymentName);
                        
                        if (zPaymentTypeAndName !=null)
                        {
                            // Found dataset, combine amounts
                            decimal zAmount = ConvertHelper.StringToDecimal3(zPaymentTypeAndName.Z_ZAHLART_BETRAG);
                            // The payment's ZAHLWAEH_BETRAG is the amount added; for example, a
                            // stored 20.00 plus 5.50 becomes 25.50, written back through
                            // SetPropertyByName.
                            decimal newAmount = ConvertHelper.StringToDecimal3(row.ZAHLWAEH_BETRAG);
                            zAmount = zAmount + newAmount;
                            zPaymentTypeAndName.SetPropertyByName("Z_ZAHLART_BETRAG", zAmount);
                        }
                        else
                        {
                            // no dataset found, make new one
                            Z_ZahlartRow newZPayment = new Z_ZahlartRow(this);
                            newZPayment.ZAHLART_TYP = row.ZAHLART_TYP;
                            newZPayment.ZAHLART_NAME = row.ZAHLART_NAME;
                            // The amount string is passed on as it is, without the decimal
                            // conversion used for existing rows.
                            newZPayment.SetPropertyByName("Z_ZAHLART_BETRAG", row.ZAHLWAEH_BETRAG);

                            if (pCPC != null)
                            {
                                newZPayment.Z_NR = pCPC.Z_NR;
                                newZPayment.Z_ERSTELLUNG = pCPC.Z_ERSTELLUNG;
                                newZPayment.Z_KASSE_ID = pCPC.Z_KASSE_ID;
                            }
                            
                            AddRow(newZPayment);
                        }
                    }
                }
            }
        }
    }
}
