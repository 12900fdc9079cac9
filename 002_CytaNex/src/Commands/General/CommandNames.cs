/*
 * Identifies each TSE command. Command classes pass one member to their base constructor together
 * with a description. Members take implicit values from their order, starting at zero, so
 * inserting one in the middle renumbers everything after it and changes any stored or transmitted
 * integer value.
 */
namespace CytaNex.Commands.General
{
    public enum CommandNames
    {
        UpdateTime,
        TransactionStart,
        TransactionUpdate,
        TransactionFinish,
        Initialize,
        Export,
        RestoreFromBackup,
        ExportCertificatesCommand,
        ReadLogMessage,
        Authenticate,
        DisableSecureElement,
        GetMaxNumberClients,
        LogOut,
        UnblockUser,
        ExportSerialNumbers,
        GetCurrentNumberClients,
        GetMaxnumberTransactions,
        GetCurrentNumberTransactions,
        GetSupportedUpdateVariants,
        FactoryReset,
        GetOpenTransactions,
        ChangePIN,
        ChangePUK,
        RunSelfTest,
        RegisterClient,
        RegisterTaxID,
        DeregisterClient,
        ListRegisteredClients,
        EnableAPI,
        DisableAPI,
        GetTSEInfo,
        FirmwareUpdate,
        CloseOpenTransactions,
        Connect,
        DeregisterOtherClients,
        PowerCycle,
        ExportAllowedIfCSPFails
    }
}
