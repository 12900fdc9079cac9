namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Fixes
{
    /// <summary>
    /// Fields of an EJ-ALL PLU record: id, name, multiplier, unit price, paid amount, tax ids;
    /// the 9-field form adds department name, department id and the PLU type.
    /// </summary>
    internal static class Plu
    {
        public const int PluId = 0;
        public const int ItemName = 1;
        public const int Amount = 2;
        public const int ItemPrice = 3;
        public const int PaidAmount = 4;
        public const int TaxId = 5;
        public const int PluType = 8;
    }

    /// <summary>
    /// Fields of an EJ-ALL promo record, laid out like a PLU record.
    /// </summary>
    internal static class Promo
    {
        public const int ItemId = 0;
        public const int ItemName = 1;
        public const int ItemPrice = 3;
        public const int ItemValue = 4;
    }
}
