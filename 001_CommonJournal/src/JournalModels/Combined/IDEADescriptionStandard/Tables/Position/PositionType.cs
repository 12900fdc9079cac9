namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position
{
    /// <summary>
    /// Item is 0 and the default. The three cancel modes are separate members, so a check for
    /// cancelled positions must cover ReceiptCancel, InstantCancel and RowCancel.
    /// </summary>
    public enum PositionType
    {
        /// <summary>
        /// General invoice item.
        /// </summary>
        Item,

        /// <summary>
        /// Position-based charge or discount.
        /// </summary>
        PositionChargeDiscount,

        /// <summary>
        /// Sales invoice charge og discount.
        /// </summary>
        SumChargeDiscount,

        /// <summary>
        /// Cancel mode is set to ReceiptCancel
        /// </summary>
        ReceiptCancel,

        /// <summary>
        /// Cancel mode is set to InstantCancel
        /// </summary>
        InstantCancel,

        /// <summary>
        /// Cancel mode is set to RowCancel
        /// </summary>
        RowCancel,

        /// <summary>
        /// Clears all PLUs sold by the current clerk
        /// </summary>
        SalesClear,

        /// <summary>
        /// Tip type payment (e.g. As USA)
        /// </summary>
        Tip
    }
}
