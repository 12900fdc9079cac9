/*
 * Maps a free-text measure label from a financial report to a P2ContentType. It lower-cases the
 * label, tests it for German keywords in a fixed order and returns the first match. Labels
 * containing "steuer" are resolved only by the digit they contain, all other labels go through the
 * keyword chain, and a label that matches nothing yields Unknown.
 */
using System;

namespace Common_Journal.JournalModels.P1P2BasedModel.Helper
{
    using JournalModels.P1P2BasedModel.Enum;

    public static class FinancialReportMeasureTypeTextResolver
    {
        /// <summary>
        /// Matching is by substring, so earlier tests win: "gross vk" is tried before "gross
        /// total", and the keywords in the inner else branch are only reached when no earlier
        /// keyword such as "bar vk" matched.
        /// </summary>
        public static P2ContentType PresumeByText(string pMeasureText)
        {
            // Null and empty labels are treated alike and never reach the keyword tests.
            if (string.IsNullOrEmpty(pMeasureText)) return P2ContentType.Unknown;
            

            // Lower-casing once lets every keyword below be written in lower case and match any
            // capitalisation of the label.
            string checkText = pMeasureText.ToLower();
            
            // A tax label is never tested against the other keywords: without a digit 1 to 4 it
            // falls through to Unknown.
            if (checkText.Contains("steuer"))
            {
                // Digits are tested in ascending order, so "steuer 12" returns Tax1 because it
                // contains "1" before "2" is checked.
                if (checkText.Contains("1")) return P2ContentType.TaxAmountMeasureTax1;
                if (checkText.Contains("2")) return P2ContentType.TaxAmountMeasureTax2;
                if (checkText.Contains("3")) return P2ContentType.TaxAmountMeasureTax3;
                if (checkText.Contains("4")) return P2ContentType.TaxAmountMeasureTax4;
            }
            else
            {
                if (checkText.Contains("kein verk.")) return P2ContentType.NoSalesMeasure;
                if (checkText.Contains("bar vk")) return P2ContentType.CashSalesMeasure;
                if (checkText.Contains("gross vk")) return P2ContentType.GrossSalesMeasure;
                if (checkText.Contains("nachstorno")) return P2ContentType.RowCancelMeasure;
                if (checkText.Contains("sof") && checkText.Contains("storno")) return P2ContentType.InstantCancelMeasure;
                if (checkText.Contains("ec") && checkText.Contains("karte")) return P2ContentType.ElectronicCashSalesMeasure;
                if (checkText.Contains("werbung")) return P2ContentType.PromoMeasure;
                if (checkText.Contains("lade ttl")) return P2ContentType.TotalDrawerValueMeasure;
                if (checkText.Contains("gesamtumsatz")) return P2ContentType.TotalTurnoverMeasure;
                if (checkText.Contains("netto vk")) return P2ContentType.NetSalesTotal;
                if (checkText.Contains("sofort storno")) return P2ContentType.InstantCancelMeasure;
                if (checkText.Contains("gross total")) return P2ContentType.TotalGrossMeasure;
                if (checkText.Contains("bar total")) return P2ContentType.CashPayment;
                
                if (checkText.Contains("bar in lade")) return P2ContentType.CashInDrawerMeasure;
                if (checkText.Contains("lade ?ffnen")) return P2ContentType.NoSalesMeasure;
                if (checkText.Contains("schubladen total")) return P2ContentType.TotalDrawerValueMeasure;
                if (checkText.Contains("grand")) return P2ContentType.GrandTotalMeasure;
                if (checkText.Contains("auszahlung")) return P2ContentType.PayoutMeasure;
                if (checkText.Contains("einzahlung")) return P2ContentType.PayInMeasure;
                if (checkText.Contains("scheck total")) return P2ContentType.CheckPayment;
                if (checkText.Contains("scheck in lade") || checkText.Contains("schk.in lade")) return P2ContentType.CheckInDrawerMeasure;
                // && binds tighter than ||, so this matches either "kred" together with "in lade",
                // or "i.lad" on its own whatever else the label holds.
                if (checkText.Contains("kred") && checkText.Contains("in lade") || checkText.Contains("i.lad")) return P2ContentType.CreditInDrawerMeasure;
                if (checkText.Contains("kredit total")) return P2ContentType.CreditPayment;
                if (checkText.Contains("karte total")) return P2ContentType.CardPayment;

                // A label with a percent sign only ever resolves to the percentual charge/discount
                // type or to Unknown; the keywords in the else branch are not tried for it.
                if (checkText.Contains("%"))
                {
                    if(checkText.Contains("rabatt") || checkText.Contains("aufschlag")) return P2ContentType.PercentualChargeDiscountOnItem;
                }
                else
                {
                    if (checkText.Contains("r?cknahme")) return P2ContentType.ReturnAmountMeasure;
                    if (checkText.Contains("kred") && checkText.Contains("verk.")) return P2ContentType.CreditSalesMeasure;
                    if (checkText.Contains("bon storno") || checkText.Contains("bonstorno")) return P2ContentType.ReceiptCancelMeasure;
                    if (checkText.Contains("storno mode") || checkText.Contains("storno modus")) return P2ContentType.VoidModeCancelMeasure;
                    if (checkText.Contains("posten storno")) return P2ContentType.RowCancelMeasure;
                    if (checkText.Contains("train.ttl")) return P2ContentType.TrainingTotalMeasure;
                }
            }
            // Reached for tax labels without a digit 1 to 4 and for labels that match no keyword.
            return P2ContentType.Unknown;
        }
    }
}
