namespace BribeLix
{
    /// <summary>
    /// The type byte of the transaction command 145.
    /// </summary>
    public enum BribelixTransactionTypeEnum : byte
    {
        TransactionStart = 0,
        TransactionUpdate = 1,
        TransactionFinish = 2
    }
}
