/*
 * Lists the prepared device states a test can require, from factory-new through blocked PINs and
 * full memory.
 */
namespace CytaNex.State
{
    /// <summary>
    /// Values run without gaps from 0 to 27, and an unset value reads as FactoryNew.
    /// </summary>
    public enum TSETestStateEnum
    {
        FactoryNew = 0,
        InitializedStandard = 1,
        InitializedCustomCredentials = 2,
        OpenTransactionsExists = 3,
        ClosedTransactionsExists = 4,
        OtherClientOnly = 5,
        MultipleOtherClients = 6,
        MultipleClientsOpenTransactions = 7,
        UserSpaceAlmostFull = 8,
        InitializedStandardOtherClient = 9,
        UserSpaceFull = 10,
        TSEDeactivated = 11,
        AdminPinBlocked = 12,
        TimeAdminPinBlocked = 13,
        AdminPinBlockedCustomCredentials = 14,
        TimeAdminPinBlockedCustomCredentials = 15,
        /// <summary>
        /// PartlyInitialized and PartlyInitialized2 are separate states, each with its own number.
        /// </summary>
        PartlyInitialized = 16,
        OversizedLogMessage = 17,
        HighSignatureCounter = 18,
        TimeAdminPINsetAnotherValue = 19,
        OtherClientWithCustomCredentials = 20,
        AdminPinBlockedOtherClient = 21,
        AdminPINAndPUKBlocked = 22,
        PartlyInitialized2 = 23,
        CustomCredentialsAdminPINAndPUKAlmostBlocked = 24,
        /// <summary>
        /// ClientMemoryFull and ClientMemoryFull16 are distinct values.
        /// </summary>
        ClientMemoryFull = 25,
        TransactionMemoryFull = 26,
        ClientMemoryFull16 = 27
    }
}
