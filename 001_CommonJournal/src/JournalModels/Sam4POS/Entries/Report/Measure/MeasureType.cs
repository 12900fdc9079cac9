/*
 * Report measures are numbered implicitly from zero, so PositivePluTotal is 0 and the default,
 * None is 15 and Unknown is 23.
 */
namespace Common_Journal.JournalModels.Sam4POS.Entries.Report.Measure
{
    public enum MeasureType
    {
        PositivePluTotal, PriceLevelOne, AdjustTotal, TaxSalesTotal, Tax1Sales, Tax2Sales, Tax3Sales, Tax4Sales, Tax5Sales, TaxTotal, Tax1, Tax2, Tax3, Tax4, DestinationSales, None, NetSales, GrossSales, CashSales, Cash, CashInDrawer, DrawerTotal, AverageSales, Unknown
    }
}
