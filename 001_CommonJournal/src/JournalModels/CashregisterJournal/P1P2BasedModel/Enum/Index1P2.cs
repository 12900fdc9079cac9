namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum
{
    /// <summary>
    /// Positions of the fields in the content of a record (0-based), by their ordinal name.
    /// </summary>
    public static class Index1P2
    {
        public const int First = 0;
        public const int Second = 1;
        public const int Third = 2;
        public const int Fourth = 3;
        public const int Fifth = 4;
        public const int Sixth = 5;
    }
}
