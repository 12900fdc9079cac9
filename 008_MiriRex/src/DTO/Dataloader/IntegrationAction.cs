namespace MiriRex.DTO.Dataloader
{
    /// <summary>
    /// Values are implicitly 0 to 2 by declaration order; Aborted covers a failed add and a failed
    /// update alike.
    /// </summary>
    public enum IntegrationAction
    {
        /// <summary>
        /// Items has been successfully added in DALNETEC
        /// </summary>
        Added,
        /// <summary>
        /// Items has been successfully updated in DALNETEC
        /// </summary>
        Updated,
        /// <summary>
        /// Item has not been successfully added or updated
        /// </summary>
        Aborted,
    }
}
