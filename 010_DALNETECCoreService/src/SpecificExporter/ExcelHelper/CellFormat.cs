/*
 * Names three cell formats: currency, percent and date-time.
 */
namespace DALNETEC_Core.Service.SpecificExporter.ExcelHelper
{
    public enum CellFormat
    {
        Currency,

        Percent,

        DateTime
    }
}
