/*
 * Nineteen table names, valued 0 to 18. Member names keep their mixed casing and underscores, so
 * ToString() returns exactly these spellings, for example external_delivery_numbers.
 */
namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables
{
    public enum AudiconTableNames
    {
        CashpointClosing = 0,
        pa = 1,
        vat = 2,
        slaves = 3,
        payment = 4,
        subitems = 5,
        locations = 6,
        datapayment = 7,
        itemamounts = 8,
        cashregister = 9,
        businesscases = 10,
        external_delivery_numbers = 11,
        cash_per_currency = 12,
        alocation_groups = 13,
        lines = 14,
        lines_vat = 15,
        transactions = 16,
        vat_definitions = 17,
        transactions_vat = 18
    }
}
