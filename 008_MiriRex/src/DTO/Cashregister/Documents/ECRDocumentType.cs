namespace MiriRex.DTO.Cashregister.Documents
{
    #region Enums
    /// <summary>
    /// Gives the type of document 
    /// </summary>
    public enum ECRDocumentType
    {
        /// <summary>
        /// the type of document is the user manual
        /// </summary>
        UserManual,

        /// <summary>
        /// the type of document is the programming manual
        /// </summary>
        ProgrammingManual,

        /// <summary>
        /// the type of document is the recommendations
        /// </summary>
        Recommendations,

        /// <summary>
        /// the type of document is the individual
        /// </summary>
        Individual,

        /// <summary>
        /// the type of document is the process documentation
        /// </summary>
        ProcessDocumentation
    }
    #endregion
}
