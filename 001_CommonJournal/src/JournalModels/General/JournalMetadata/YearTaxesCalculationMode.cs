/*
 * Modes for calculating year taxes, with explicit values 0 through 4.
 */
namespace Common_Journal.JournalModels.General.JournalMetadata
{
    public enum YearTaxesCalculationMode
    {
        ByReports = 0,
        ByReceipts = 1,
        ByPositions = 2,
        Unknown = 3,
        Unclosed = 4
    }
}
