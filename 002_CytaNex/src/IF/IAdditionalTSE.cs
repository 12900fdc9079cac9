/*
 * Declares the TSE operations beyond the basic flow, each returning a result type from the command
 * files. Operations whose command constructors attach no parameter, such as EnableAPI, DisableAPI,
 * GetTSEInfo and ListActiveClients, take no argument here. Operations with a parameter class take
 * it as pPara.
 */
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.DevCommands.FactoryReset;
using CytaNex.UserAuth;

namespace CytaNex.IF
{
    public interface IAdditionalTSE
    {
        FactoryResetResult FactoryReset();
        GetOpenTransactionsResult GetOpenTransactions(GetOpenTransactionsParameter pPara);
        /// <summary>
        /// The RegisterClient command's description states that the self test checks client
        /// registration, so register the ClientID through RegisterClient before calling this.
        /// </summary>
        RunSelfTestResult RunSelfTest(RunSelfTestCommandParameter pPara);
        RegisterTaxIDResult RegisterTaxID(RegisterTaxIDParameter pPara);
        RegisterClientResult RegisterClient(RegisterClientParameter pPara);
        DeregisterClientResult DeregisterClient(DeRegisterClientParameter pPara);
        ListRegisteredClientsResult ListActiveClients();

        /// <summary>
        /// The PUK parameter carries only OldValue and NewValue, while ChangePIN's parameter also
        /// names a UserID.
        /// </summary>
        ChangePUKCommandResult ChangePUK(ChangePUKCommandParameter pPara);
        ChangePINResult ChangePIN(ChangePINCommandParameter pPara);

        EnableAPIResult EnableAPI();
        DisableAPIResult DisableAPI();
        TSEInfoResult GetTSEInfo();

        /// <summary>
        /// The parameter's FileInfo names the firmware file, and the result carries the old and new
        /// version.
        /// </summary>
        FirmwareUpdateResult DoFirmwareUpdate(FirmwareUpdateParameter pPara);
        TSEUserList GetUsers();
        CloseOpenTransactionsResult CloseOpenTransactions(CloseOpenTransactionsParameter pPara);

        void DeleteUncommonFiles();
    }
}
