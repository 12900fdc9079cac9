namespace Common.EcrData.Report
{
    /// <summary>A report line: its name, count and total (total in the smallest currency unit).</summary>
    public class DescBasicReport
    {
        public string Description = "";
        public int Count;
        public long Total;
    }

    public class GroupReportX1 : DescBasicReport { }
    public class GroupReportX2 : DescBasicReport { }
    public class GroupReportZ1 : DescBasicReport { }
    public class GroupReportZ2 : DescBasicReport { }

    /// <summary>An open table (check) with its clerk and amount.</summary>
    public class OpenTableReport
    {
        public string Description = "";
        public int CheckNo;
        public int ClerkNum;
        public long Amount;
    }

    public class OpenTableReportX1 : OpenTableReport { }
    public class OpenTableReportZ1 : OpenTableReport { }
}

namespace Common.EcrData.Report
{
    public class FinancialReportX1 : DescBasicReport { }
    public class FinancialReportX2 : DescBasicReport { }
    public class FinancialReportZ1 : DescBasicReport { }
    public class FinancialReportZ2 : DescBasicReport { }
    public class TimeReportX1 : DescBasicReport { }
    public class TimeReportX2 : DescBasicReport { }
    public class TimeReportZ1 : DescBasicReport { }
    public class TimeReportZ2 : DescBasicReport { }
    public class PluReportX1 : DescBasicReport { }
    public class PluReportX2 : DescBasicReport { }
    public class PluReportZ1 : DescBasicReport { }
    public class PluReportZ2 : DescBasicReport { }
    public class ClerkReportX1 : DescBasicReport { }
    public class ClerkReportX2 : DescBasicReport { }
    public class ClerkReportZ1 : DescBasicReport { }
    public class ClerkReportZ2 : DescBasicReport { }
    public class StockReportX1 : DescBasicReport { }
    public class StockReportX2 : DescBasicReport { }
    public class StockReportZ1 : DescBasicReport { }
    public class StockReportZ2 : DescBasicReport { }
    public class TrainFinancialReportX1 : DescBasicReport { }
    public class TrainFinancialReportX2 : DescBasicReport { }
    public class TrainFinancialReportZ1 : DescBasicReport { }
    public class TrainFinancialReportZ2 : DescBasicReport { }
    public class MinimumStockReportX1 : DescBasicReport { }
    public class MinimumStockReportX2 : DescBasicReport { }
    public class MinimumStockReportZ1 : DescBasicReport { }
    public class MinimumStockReportZ2 : DescBasicReport { }
    public class EjReportX1 : DescBasicReport { }
    public class EjReportX2 : DescBasicReport { }
    public class EjReportZ1 : DescBasicReport { }
    public class EjReportZ2 : DescBasicReport { }
    public class VoidReportX1 : DescBasicReport { }
    public class VoidReportX2 : DescBasicReport { }
    public class VoidReportZ1 : DescBasicReport { }
    public class VoidReportZ2 : DescBasicReport { }
    public class DayReportX1 : DescBasicReport { }
    public class DayReportX2 : DescBasicReport { }
    public class DayReportZ1 : DescBasicReport { }
    public class DayReportZ2 : DescBasicReport { }
    public class MixMatchReportX1 : DescBasicReport { }
    public class MixMatchReportX2 : DescBasicReport { }
    public class MixMatchReportZ1 : DescBasicReport { }
    public class MixMatchReportZ2 : DescBasicReport { }
    public class BestPluSaleReportX1 : DescBasicReport { }
    public class BestPluSaleReportX2 : DescBasicReport { }
    public class BestPluQtyReportX1 : DescBasicReport { }
    public class BestPluQtyReportX2 : DescBasicReport { }
    public class WorstPluSaleReportX1 : DescBasicReport { }
    public class WorstPluSaleReportX2 : DescBasicReport { }
    public class WorstPluQtyReportX1 : DescBasicReport { }
    public class WorstPluQtyReportX2 : DescBasicReport { }
}
