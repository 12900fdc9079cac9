/*
 * Maps the free text label of a financial report line to a P2ContentType. It does this by checking
 * the lowercased text against keywords in a fixed order. The first matching branch wins, so the
 * order of the checks decides between labels that share words. Text that matches nothing, or
 * matches a branch without a final decision, yields Unknown.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper
{
    public static class FinancialReportMeasureTypeTextResolver
    {
        public static P2ContentType PresumeByText(string pMeasureText)
        {
            if (string.IsNullOrEmpty(pMeasureText))
            {
                return P2ContentType.Unknown;
            }

            // Lowercasing makes all keyword checks case-insensitive; every keyword below is
            // written in lower case to match.
            string lMeasureText = pMeasureText.ToLower();

            // The tax branch is chosen by "steuer" alone. The digits are then tested in order 1 to
            // 4, so "steuer 12" gives Tax1. A tax label without any of those digits skips all the
            // other branches and ends as Unknown.
            if (lMeasureText.Contains("steuer"))
            {
                if (lMeasureText.Contains("1"))
                {
                    return P2ContentType.TaxAmountMeasureTax1;
                }

                if (lMeasureText.Contains("2"))
                {
                    return P2ContentType.TaxAmountMeasureTax2;
                }

                if (lMeasureText.Contains("3"))
                {
                    return P2ContentType.TaxAmountMeasureTax3;
                }

                if (lMeasureText.Contains("4"))
                {
                    return P2ContentType.TaxAmountMeasureTax4;
                }
            }
            else if (lMeasureText.Contains("ec-cash total"))
            {
                // This check comes before the generic "ec" plus "karte" test further down, and
                // both map to the same type.
                return P2ContentType.ElectronicCashSalesMeasure;
            }
            else if (lMeasureText.Contains("kein verk."))
            {
                return P2ContentType.NoSalesMeasure;
            }
            else if (lMeasureText.Contains("bar vk"))
            {
                return P2ContentType.CashSalesMeasure;
            }
            else if (lMeasureText.Contains("gross vk"))
            {
                return P2ContentType.GrossSalesMeasure;
            }
            else if (lMeasureText.Contains("nachstorno"))
            {
                return P2ContentType.RowCancelMeasure;
            }
            else if (lMeasureText.Contains("sof") && lMeasureText.Contains("storno"))
            {
                // Any text containing both "sof" and "storno" stops here, so "sofort storno" is
                // resolved by this branch and not by the later exact phrase check.
                return P2ContentType.InstantCancelMeasure;
            }
            else if (lMeasureText.Contains("ec") && lMeasureText.Contains("karte"))
            {
                // Matches card labels that have "ec" and "karte" anywhere in the text, for example
                // "ec karte", once "ec-cash total" has been ruled out.
                return P2ContentType.ElectronicCashSalesMeasure;
            }
            else if (lMeasureText.Contains("werbung"))
            {
                return P2ContentType.PromoMeasure;
            }
            else if (lMeasureText.Contains("lade ttl"))
            {
                return P2ContentType.TotalDrawerValueMeasure;
            }
            else if (lMeasureText.Contains("gesamtumsatz"))
            {
                return P2ContentType.TotalTurnoverMeasure;
            }
            else if (lMeasureText.Contains("netto vk"))
            {
                return P2ContentType.NetSalesTotal;
            }
            else if (lMeasureText.Contains("sofort storno"))
            {
                return P2ContentType.InstantCancelMeasure;
            }
            else if (lMeasureText.Contains("gross total"))
            {
                return P2ContentType.TotalGrossMeasure;
            }
            else if (lMeasureText.Contains("bar total"))
            {
                // "bar total" is tested after "bar vk", so a label carrying both phrases counts as
                // cash sales.
                return P2ContentType.CashPayment;
            }
            else if (lMeasureText.Contains("bar in lade"))
            {
                return P2ContentType.CashInDrawerMeasure;
            }
            else if (lMeasureText.Contains("lade ?ffnen"))
            {
                return P2ContentType.NoSalesMeasure;
            }
            else if (lMeasureText.Contains("schubladen total"))
            {
                return P2ContentType.TotalDrawerValueMeasure;
            }
            else if (lMeasureText.Contains("grand"))
            {
                // Any label containing "grand" lands here, unless an earlier phrase such as "gross
                // total" matched first.
                return P2ContentType.GrandTotalMeasure;
            }
            else if (lMeasureText.Contains("auszahlung"))
            {
                return P2ContentType.PayoutMeasure;
            }
            else if (lMeasureText.Contains("einzahlung"))
            {
                return P2ContentType.PayInMeasure;
            }
            else if (lMeasureText.Contains("scheck total"))
            {
                return P2ContentType.CheckPayment;
            }
            else if (lMeasureText.Contains("scheck in lade") || lMeasureText.Contains("schk.in lade"))
            {
                return P2ContentType.CheckInDrawerMeasure;
            }
            else if (lMeasureText.Contains("kred") && lMeasureText.Contains("in lade") || lMeasureText.Contains("i.lad"))
            {
                // && binds tighter than ||, so this reads as ("kred" and "in lade") or "i.lad".
                // The abbreviation "i.lad" alone is enough.
                return P2ContentType.CreditInDrawerMeasure;
            }
            else if (lMeasureText.Contains("kredit total"))
            {
                // Reached only when the text has neither "in lade" nor "i.lad", so "kredit total"
                // gives CreditPayment while "kred in lade" gives CreditInDrawerMeasure.
                return P2ContentType.CreditPayment;
            }
            else if (lMeasureText.Contains("karte total"))
            {
                return P2ContentType.CardSalesMeasure;
            }
            else if (lMeasureText.Contains("%"))
            {
                // Percent text ends the chain here: without "rabatt" or "aufschlag" it falls to
                // Unknown, and none of the later keywords are tried.
                if (lMeasureText.Contains("rabatt") || lMeasureText.Contains("aufschlag"))
                {
                    return P2ContentType.PercentualChargeDiscountOnItem;
                }
            }
            else if (lMeasureText.Contains("r?cknahme"))
            {
                return P2ContentType.ReturnAmountMeasure;
            }
            else if (lMeasureText.Contains("kred") && lMeasureText.Contains("verk."))
            {
                // "kred" together with "verk." means credit sales; "kein verk." was already caught
                // near the top.
                return P2ContentType.CreditSalesMeasure;
            }
            else if (lMeasureText.Contains("bon storno") || lMeasureText.Contains("bonstorno"))
            {
                // The storno variants are told apart by their leading word. "bon" means receipt
                // cancel, "storno mode" or "modus" means void mode, and "posten" means row cancel.
                return P2ContentType.ReceiptCancelMeasure;
            }
            else if (lMeasureText.Contains("storno mode") || lMeasureText.Contains("storno modus"))
            {
                return P2ContentType.VoidModeCancelMeasure;
            }
            else if (lMeasureText.Contains("posten storno"))
            {
                return P2ContentType.RowCancelMeasure;
            }
            else if (lMeasureText.Contains("train.ttl"))
            {
                return P2ContentType.TrainingTotalMeasure;
            }

            // Reached when no branch returned, including a tax label without a digit 1 to 4 and a
            // percent label without a discount or surcharge word.
            return P2ContentType.Unknown;
        }
    }
}
