/*
 * Builds a PLU report from the taxable receipts of a list, with one aggregated entry per PLU. For
 * each receipt it merges four kinds of entry through AddOrAggregate: sold PLU positions, reversed
 * PLUs inside cancel positions, charges and discounts whose scope is not Sum (booked to their
 * first affected PLU), and return positions. The entries are then sorted by PluID and summed into
 * SumCount and SumAmount.
 */
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter
{
  public static class ToPLUReport
  {
    public static PluReport ToPReport(ReceiptList pList)
    {
      PluReport report = new PluReport()
      {
        SinglePlus = new PluReportSinglePluList()
      };

      // Only receipts that GetByType returns for TaxableReceipt are read; the cast below still
      // skips any entry that is not a TaxableReceipt.
      ReceiptList taxableReceipts = pList.GetByType(typeof (TaxableReceipt), true);

      if (taxableReceipts != null)
      {
        foreach (AReceipt aReceipt in taxableReceipts)
        {
          TaxableReceipt taxableReceipt = aReceipt as TaxableReceipt;
          if (taxableReceipt != null && taxableReceipt.Positions != null)
          {
            RegistrationReceiptPositionList pluPositions = taxableReceipt.Positions.GetPositionsByType(typeof (PluPosition), false);
            foreach (ARegistrationReceiptPosition pluPositionBase in pluPositions)
            {
              PluPosition pluPosition = pluPositionBase as PluPosition;
              PluReportSinglePlu singlePlu = TaxableItemPosition2ReportSinglePlu(pluPosition);
              report.SinglePlus.AddOrAggregate(singlePlu);
            }

            RegistrationReceiptPositionList cancelPositions = taxableReceipt.Positions.GetPositionsByType(typeof (ACancelPosition), true);
            foreach (ARegistrationReceiptPosition cancelPosition in cancelPositions)
            {
              ACancelPosition cancelPositionbase = cancelPosition as ACancelPosition;
              if (cancelPositionbase != null && cancelPositionbase.CanceledPositions != null)
              {
                // Each PLU held inside a cancel position is converted like a sale and passed
                // through ReverseValues before being merged into the report list.
                RegistrationReceiptPositionList canceledPluPositions = cancelPositionbase.CanceledPositions.GetPositionsByType(typeof (PluPosition), true);
                foreach (ARegistrationReceiptPosition canceledPluPosition in canceledPluPositions)
                {
                  PluPosition canceledPlu = canceledPluPosition as PluPosition;
                  PluReportSinglePlu singlePlu = TaxableItemPosition2ReportSinglePlu(canceledPlu);
                  singlePlu.ReverseValues();
                  report.SinglePlus.AddOrAggregate(singlePlu);
                }
              }
            }

            RegistrationReceiptPositionList chargeDiscountPositions = taxableReceipt.Positions.GetPositionsByType(typeof (ChargeDiscountPosition), true);
            foreach (ARegistrationReceiptPosition chargeDiscountPosition in chargeDiscountPositions)
            {
              ChargeDiscountPosition chargeDiscount = chargeDiscountPosition as ChargeDiscountPosition;
              // Charges and discounts with Sum scope are left out. For the others, only the first
              // PLU in the affected list receives the whole Amount with Count 0, so the item count
              // stays unchanged; for example, a discount affecting PLUs 5 and 7 is added to PLU 5
              // alone.
              if (chargeDiscount.Scope != ChargeDiscountScope.Sum)
              {
                RegistrationReceiptPositionList affectedPositions =
                  chargeDiscount.AffectedPositions.GetPositionsByType(typeof (PluPosition), true);
                foreach (ARegistrationReceiptPosition affectedPosition in affectedPositions)
                {
                  var pluPosition = affectedPosition as PluPosition;
                  var pluReportItem = TaxableItemPosition2ReportSinglePlu(pluPosition);
                  pluReportItem.Amount = chargeDiscount.Amount;
                  pluReportItem.Count = 0;
                  report.SinglePlus.AddOrAggregate(pluReportItem);
                  break;
                }
              }
            }

            // Return positions are merged without ReverseValues, so any sign they carry comes from
            // their own Amount and Multiplier.
            RegistrationReceiptPositionList returnPositions = taxableReceipt.Positions.GetPositionsByType(typeof (ReturnPosition), true);
            foreach (ARegistrationReceiptPosition returnPosition in returnPositions)
            {
              var singlePlu = TaxableItemPosition2ReportSinglePlu(returnPosition as ReturnPosition);
              report.SinglePlus.AddOrAggregate(singlePlu);
            }

          }
        }
      }

      // The totals below are read from the sorted list, which still holds the reversed
      // cancellation entries and the zero-count charge and discount entries.
      report.SinglePlus = OrderSinglePluReportsAscending(report.SinglePlus);

      report.SumCount = report.SinglePlus.GetTotalCount();
      report.SumAmount = report.SinglePlus.GetTotalAmount();

      return report;
    }

    /// <summary>
    /// Returns a new list ordered by PluID; OrderBy is stable, so entries with the same PluID keep
    /// their insertion order. Returns null for a null input, though the caller always passes the
    /// list created above.
    /// </summary>
    private static PluReportSinglePluList OrderSinglePluReportsAscending(PluReportSinglePluList pSinglePlus)
    {
      var zOrderedReportList = new PluReportSinglePluList();
      if (pSinglePlus == null)
      {
        return null;
      }

      var zOrderedList = pSinglePlus.OrderBy(pD => pD.PluID).ToList();

      foreach (PluReportSinglePlu singlePlu in zOrderedList)
      {
        zOrderedReportList.Add(singlePlu);
      }

      return zOrderedReportList;
    }

    /// <summary>
    /// Maps any taxable item position, so sales, canceled PLUs and returns share it: Item name and
    /// ID identify the entry, Amount is copied and Multiplier becomes Count. A null position or
    /// Item throws.
    /// </summary>
    private static PluReportSinglePlu TaxableItemPosition2ReportSinglePlu(ATaxableItemPosition pluPosition)
    {
      var singlePlu = new PluReportSinglePlu()
        {
          PluName = pluPosition.Item.Name,
          Amount = pluPosition.Amount,
          Count = pluPosition.Multiplier,
          PluID = pluPosition.Item.ID
        };
      return singlePlu;
    }
  }
}
