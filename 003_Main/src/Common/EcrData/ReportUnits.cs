/*
 * Defines the row shapes of the report tables received from a register. Three bases carry the
 * fields: DescBasicReport, PluBasicReport, which adds a code string, and OpenTableReport. The
 * empty subclasses add no fields. They give each report, and each of its X1, X2, Z1 and Z2
 * variants, its own class name, which EcrDataCmd.Name uses as the table's name. UnitCodec writes
 * and reads the inherited public fields, so all variants of one base share one byte layout.
 */
namespace Common.EcrData.Report
{
    /// <summary>A report line: its name, count and total (total in the smallest currency unit).</summary>
    public class DescBasicReport
    {
        /// <summary>
        /// On the link this is an Int32 byte length followed by the UTF-8 bytes.
        /// </summary>
        public string Description = "";
        public int Count;
        /// <summary>
        /// Takes eight bytes on the link, unlike the four of Count.
        /// </summary>
        public long Total;
    }

    /// <summary>
    /// Each variant name maps to its own table, e.g. GroupReportZ2.
    /// </summary>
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
        /// <summary>
        /// A long, like Total in the other two bases.
        /// </summary>
        public long Amount;
    }

    /// <summary>A PLU report line: the item's name and code, its count and total.</summary>
    public class PluBasicReport
    {
        /// <summary>
        /// Declared before Code, so the name is written first on the link.
        /// </summary>
        public string Description = "";
        public string Code = "";
        public int Count;
        public long Total;
    }

    /// <summary>
    /// Open tables have only the X1 and Z1 variants.
    /// </summary>
    public class OpenTableReportX1 : OpenTableReport { }
    public class OpenTableReportZ1 : OpenTableReport { }
}

namespace Common.EcrData.Report
{
    /// <summary>
    /// Example: a FinancialReportZ1 line "CASH" with count 3 and total 1500 takes 4 + 4 bytes for
    /// the name, 4 for Count and 8 for Total, 20 bytes in all.
    /// </summary>
    public class FinancialReportX1 : DescBasicReport { }
    public class FinancialReportX2 : DescBasicReport { }
    public class FinancialReportZ1 : DescBasicReport { }
    public class FinancialReportZ2 : DescBasicReport { }
    public class TimeReportX1 : DescBasicReport { }
    public class TimeReportX2 : DescBasicReport { }
    public class TimeReportZ1 : DescBasicReport { }
    public class TimeReportZ2 : DescBasicReport { }
    public class PluReportX1 : PluBasicReport { }
    public class PluReportX2 : PluBasicReport { }
    public class PluReportZ1 : PluBasicReport { }
    public class PluReportZ2 : PluBasicReport { }
    /// <summary>
    /// Clerk reports use PluBasicReport, so each line also carries a Code string.
    /// </summary>
    public class ClerkReportX1 : PluBasicReport { }
    public class ClerkReportX2 : PluBasicReport { }
    public class ClerkReportZ1 : PluBasicReport { }
    public class ClerkReportZ2 : PluBasicReport { }
    /// <summary>
    /// Stock reports share the same PLU layout as well.
    /// </summary>
    public class StockReportX1 : PluBasicReport { }
    public class StockReportX2 : PluBasicReport { }
    public class StockReportZ1 : PluBasicReport { }
    public class StockReportZ2 : PluBasicReport { }
    public class TrainFinancialReportX1 : DescBasicReport { }
    public class TrainFinancialReportX2 : DescBasicReport { }
    public class TrainFinancialReportZ1 : DescBasicReport { }
    public class TrainFinancialReportZ2 : DescBasicReport { }
    public class MinimumStockReportX1 : PluBasicReport { }
    public class MinimumStockReportX2 : PluBasicReport { }
    public class MinimumStockReportZ1 : PluBasicReport { }
    public class MinimumStockReportZ2 : PluBasicReport { }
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
    /// <summary>
    /// The best and worst PLU reports have X variants only, with no Z.
    /// </summary>
    public class BestPluSaleReportX1 : PluBasicReport { }
    public class BestPluSaleReportX2 : PluBasicReport { }
    public class BestPluQtyReportX1 : PluBasicReport { }
    public class BestPluQtyReportX2 : PluBasicReport { }
    public class WorstPluSaleReportX1 : PluBasicReport { }
    public class WorstPluSaleReportX2 : PluBasicReport { }
    public class WorstPluQtyReportX1 : PluBasicReport { }
    public class WorstPluQtyReportX2 : PluBasicReport { }
}
