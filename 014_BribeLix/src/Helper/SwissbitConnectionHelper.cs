using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CytaNex.ClientList;
using CytaNex.Commands;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.General.Result;
using CytaNex.TSE;
using CytaNex.UserAuth;
using log4net;
using BribeLix.FileInterpreter.WormInfo.Data;
using SwissbitTSE = BribeLix.BribelixTSE;

namespace BribeLix.Helper
{
    public static class SwissbitConnectionHelper
    { 
        /// <summary>
        /// Switches read by the connect steps. Deregistering other clients is on by default, and
        /// closing open transactions is off.
        /// </summary>
        public static bool Debug_DeregisterOtherClientsActive = true;
        public static bool Debug_AllowClosingTransactions = false;

        /// <summary>
        /// When set, the full setup path stops right after the credentials are changed, without
        /// logging in or setting the time.
        /// </summary>
        public static bool Debug_DoNotFullyInitialize = false;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static ConnectCommandResult Connect(SwissbitTSE pTse, DateTime pHostTime, String pClientID, CytaNex.Helper.ByteList.ByteList pLastknownSerial, String pAdminPin, String pPUK, Boolean pAcceptNewTSE, bool pForceValidTime)
        {
            // CustomInfos is static and replaced on every Connect, so concurrent connects share
            // and overwrite one list. Every return path copies it into CustomFields.
            CustomInfos = new List<string>();
            if (pTse == null)
            {
                throw new ArgumentNullException("pTse");
            }
            if (String.IsNullOrEmpty(pClientID))
            {
                throw new ArgumentException("ClientID is empty");
            }
            if (String.IsNullOrEmpty(pAdminPin) && String.IsNullOrEmpty(pPUK))
            {
                throw new ArgumentException("PIN and PUK cannot be empty");
            }

            Log.Info("Trying to connect with " + pTse);

            var tempConnectionResult = new ConnectCommandResult();
            TSEInfoContent tInfoContent;
            try
            {
                tInfoContent = pTse.GetBribelixInfo(true);
                if (tInfoContent == null)
                {
                    throw new Exception("Error parsing swissbit-info-content");
                }
                // A New device still has factory credentials, so missing values fall back to the
                // standard PUK and admin PIN. These are then written as the new credentials and
                // returned in CurrentCredentials.
                if (tInfoContent.InitializationState == TSEInitializationState.New)
                {
                    if (String.IsNullOrEmpty(pPUK))
                    {
                        pPUK = ConnectionStandardParameter.StandardParameter.PUK;
                    }
                    if (String.IsNullOrEmpty(pAdminPin))
                    {
                        pAdminPin = ConnectionStandardParameter.StandardParameter.AdminPin;
                    }
                }
                else if (tInfoContent.InitializationState == TSEInitializationState.Decomissioned)
                {
                    String tCustomField = "TSE Deactivated";
                    tempConnectionResult.Exception = new Exception("TSE Deactivated");
                    tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                    CustomInfos.Add(tCustomField);
                    tempConnectionResult.CustomFields = CustomInfos;
                    return tempConnectionResult;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Error getting TSE-Info-Content", ex);
                tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                tempConnectionResult.CustomFields = CustomInfos;
                return tempConnectionResult;
            }

            // A missing serial or one with no bytes set cannot be compared with the last known
            // serial, so the device is refused.
            if (tInfoContent.TSESerial == null || tInfoContent.TSESerial.AllBytesNotSet())
            {
                tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                Log.Error("TSE serial not known");
                tempConnectionResult.CustomFields = CustomInfos;
                return tempConnectionResult;
            }

            tempConnectionResult.SerialTSE = tInfoContent.TSESerial;
            // With no last known serial, any device counts as the same TSE. A different serial
            // counts as new and is refused unless pAcceptNewTSE is true. An accepted new device
            // keeps the ConnectionState of a fresh result.
            if (pLastknownSerial != null)
            {
                if (!tempConnectionResult.SerialTSE.Equals(pLastknownSerial))
                {
                    Log.Info("New TSE");
                    if (!pAcceptNewTSE)
                    {
                        Log.Info("TSE will not be connected");
                        tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                        tempConnectionResult.Exception =
                            new TSEChangedException(tInfoContent.TSESerial, pLastknownSerial);
                        Log.Info(tempConnectionResult.ToString());
                        tempConnectionResult.CustomFields = CustomInfos;
                        return tempConnectionResult;
                    }
                }
                else
                {
                    tempConnectionResult.ConnectionState = ConnectionState.Connected;
                }
            }
            else
            {
                tempConnectionResult.ConnectionState = ConnectionState.Connected;
            }

            // Returns as soon as the device reports ready. Time setting, closing transactions,
            // deregistering other clients and CurrentCredentials are all skipped on this path.
            if (tInfoContent.CheckTSEReady())
            {
                Log.Info("TSE is ready to be used");
                Log.Info(tempConnectionResult.ToString());

                tempConnectionResult.CustomFields = CustomInfos;

                return tempConnectionResult;
            }

            // A failed or unavailable self-test takes the full setup path: credentials, login,
            // client registration, interface, initialisation. A passed self-test only logs in and
            // enables the interface.
            if (!RunSelfTest(pClientID, pTse, tInfoContent))
            {
                // Throws ArgumentNullException if the admin PIN or PUK is null. Defaults are
                // filled in only for a New device, so on another state a caller that passed only
                // one of the two ends here with an exception rather than a NotConnected
                // result.
                ChangeCredentialsIfNecessary(tInfoContent.InitialPasswordState, pAdminPin, pPUK, pTse);

                if (Debug_DoNotFullyInitialize)
                {
                    return tempConnectionResult;
                }

                try
                {
                    AuthenticateUserByType(pAdminPin, TSEUserType.Admin, pTse);
                }
                catch (TSEAuthenticationException ex)
                {
                    if (!HandleTSEAuthenticationException(ex, pPUK, pAdminPin, pTse))
                    {
                        tempConnectionResult.Exception = ex;
                        tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                        return tempConnectionResult;
                    }
                }

                RegisterClientIfNeccessary(pClientID, pTse);
                // Second self-test run after registering the client, because the registered client
                // needs the self-test done. This branch is only reached when the first run
                // returned false, so the cached SelfTestPassed flag is still false and the command
                // is sent again. Its result is not checked here.
                RunSelfTest(pClientID, pTse, tInfoContent); //register client requires self-test to be done
                OpenErsIfNecessary(tInfoContent, pTse);
                InitializeTSEIfNecessary(pTse, tInfoContent);

                try
                {
                    EnableExportAllowedIfCSPTestFailsIfNecessary(tInfoContent, pTse);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
            else
            {
                try
                {
                    AuthenticateUserByType(pAdminPin, TSEUserType.Admin, pTse);
                }
                catch (TSEAuthenticationException ex)
                {
                    if (!HandleTSEAuthenticationException(ex, pPUK, pAdminPin, pTse))
                    {
                        tempConnectionResult.Exception = ex;
                        tempConnectionResult.ConnectionState = ConnectionState.NotConnected;
                        tempConnectionResult.CustomFields = CustomInfos;
                        return tempConnectionResult;
                    }
                }

                OpenErsIfNecessary(tInfoContent, pTse);

                try
                {
                    EnableExportAllowedIfCSPTestFailsIfNecessary(tInfoContent, pTse);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }

            SetTime(pHostTime, pTse, tInfoContent.CertificateExpirationDate, pForceValidTime);

            tempConnectionResult.ClosedOpenTransactions = CloseAllOpenTransactions(pTse, pClientID);

            tempConnectionResult.DeRegisteredClients = DeregisterOtherClients(pTse, pClientID);

            // The info is read again because the steps above change the device state. The earlier
            // tInfoContent is stale from here on.
            tInfoContent = pTse.GetBribelixInfo(true);
            Log.Info("Final TSE state after connecting procedure: " + tInfoContent);

            if (tInfoContent == null)
            {
                throw new TSEException("TSE-Info could not have been fetched");
            }

            tInfoContent.CheckTSEReady();

            // Only credentials that are non-empty after the defaults were applied are returned.
            // The admin user is listed with UserID "1" and the PUK with UserID "PUK".
            tempConnectionResult.CurrentCredentials = new TSEUserList();
            if (!String.IsNullOrEmpty(pAdminPin))
            {
                tempConnectionResult.CurrentCredentials.Add(new TSEUser()
                { Pin = pAdminPin, TSEUserType = TSEUserType.Admin, UserID = "1" });
            }

            if (!String.IsNullOrEmpty(pPUK))
            {
                tempConnectionResult.CurrentCredentials.Add(new TSEUser()
                { Pin = pPUK, TSEUserType = TSEUserType.SuperUser, UserID = "PUK" });
            }

            Log.Info("Returning result: " + tempConnectionResult);
            tempConnectionResult.CustomFields = CustomInfos;
            return tempConnectionResult;
        }

        private static void EnableExportAllowedIfCSPTestFailsIfNecessary(TSEInfoContent pInfoContent, SwissbitTSE pTse)
        {
            // Only sent while export is not yet allowed. A device error is recorded in CustomInfos
            // and does not throw, and callers also catch any exception from it.
            if (!pInfoContent.TSESecurity.ExportAllowed)
            {
                var res = pTse.SetExportAllowedIfCSPFails(new ExportEnabledCSPFailsParameter { EnableExportIfCSPFails = true });
                if (res.ReturnValue == ReturnValues.EXECUTION_OK)
                {
                    CustomInfos.Add("Enabled export if CSP fails");
                }
                else
                {
                    CustomInfos.Add("Enabling export if CSP fails failed");
                }
            }
        }

        private static List<string> CustomInfos { get; set; }

        private static bool HandleTSEAuthenticationException(TSEAuthenticationException pEx, String pPUK,
            String pAdminPin, SwissbitTSE pTse)
        {
            // Returning false makes Connect report NotConnected with the original
            // authentication exception.
            if (!String.IsNullOrEmpty(pPUK))
            {
                // Recovery needs the PUK. Without an admin PIN, the standard one is used both for
                // unblocking and for the retried login. The retry throws again if it fails.
                string tAdminPin = !String.IsNullOrEmpty(pAdminPin) ? pAdminPin : ConnectionStandardParameter.StandardParameter.AdminPin;
                UnblockUserByType(pTse, pEx.FailedUser, pPUK, tAdminPin);
                AuthenticateUserByType(tAdminPin, pEx.FailedUser, pTse);
                return true;
            }
            return false;
        }

        private static void UnblockUserByType(SwissbitTSE pTse, TSEUserType pUserType, String pPUK, String pAdminPin)
        {
            // The unblock is sent twice with the same PUK and user. The first call uses a fixed
            // intermediate PIN, the second sets the final PIN. Only the second result decides
            // success.
            var tUserId = pTse.GetUsers().GetUserByType(pUserType).UserID;
            var tNewPin = "55443";
            var tResult = pTse.UnblockUser(new UnblockUserParameter()
            {PUK = pPUK, UserID = tUserId, NewPin = tNewPin});
            // Any type other than Admin gets the standard TimeAdmin PIN.
            tNewPin = pUserType == TSEUserType.Admin ? pAdminPin : ConnectionStandardParameter.StandardParameter.TimeAdminPin;
            tResult = pTse.UnblockUser(new UnblockUserParameter()
            { PUK = pPUK, UserID = tUserId, NewPin = tNewPin });
            if (tResult.UnblockResultEnum != UnblockResultEnum.Ok)
            {
                throw new Exception("could not unblock user: " + tResult.Exception.Message);
            }
        }

        private static List<String> DeregisterOtherClients(SwissbitTSE pTse, String pClientId)
        {
            // When switched off, no client is removed and an empty list is returned.
            if (!Debug_DeregisterOtherClientsActive)
            {
                return new List<string>();
            }

            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            if (String.IsNullOrEmpty(pClientId))
            {
                throw new ArgumentNullException();
            }

            var deregisteredClients = new ClientList();
            var clients = pTse.ListActiveClients();
            if (clients == null || clients.ClientIDs == null)
            {
                return deregisteredClients;
            }

            foreach (var client in clients.ClientIDs)
            {
                // Ordinal, case-sensitive match. Every other client ID on the device is
                // deregistered, and only the ones the device confirms with Ok are returned.
                if (client != pClientId)
                {
                    var deregResult = pTse.DeregisterClient(new DeRegisterClientParameter { ClientID = client });
                    if (deregResult != null && deregResult.ReturnValue == ReturnValues.EXECUTION_OK)
                        deregisteredClients.Add(client);
                }
            }

            if (deregisteredClients.Count > 0)
                CustomInfos.Add(deregisteredClients.Count + " client(s) deregistered");

            return deregisteredClients;
        }

        private static List<Int64> CloseAllOpenTransactions(ATSE pTse, String pClientID)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // Off by default, so an empty list is returned and no transaction is touched.
            if (!Debug_AllowClosingTransactions)
                return new List<long>();

            var tParameter = new CytaNex.Commands.ComposedCommands.CloseOpenTransactions.CloseOpenTransactionsParameter
            {
                ClientID = pClientID
            };

            var tCloseOpenTransactionsResult = pTse.CloseOpenTransactions(tParameter);
            if (tCloseOpenTransactionsResult == null)
            {
                return new List<long>();
            }

            if (tCloseOpenTransactionsResult.ClosedTransactionIDs != null &&
                tCloseOpenTransactionsResult.ClosedTransactionIDs.Count > 0)
                CustomInfos.Add(tCloseOpenTransactionsResult.ClosedTransactionIDs.Count + " open transaction(s) closed");

            // Can be null when the device result carries no ID list.
            return tCloseOpenTransactionsResult.ClosedTransactionIDs;
        }

        private static void SetTime(DateTime pHostTime, ATSE pTse, DateTime pCertificateExpiration, bool pForceValidTime)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // With pForceValidTime and a host time past the certificate expiry, the clock is set
            // to 1970-01-01. The recursive call sets that value once, then pHostTime has been
            // reassigned, so the code below sends the same 1970 value a second time.
            if (pHostTime > pCertificateExpiration && pForceValidTime)
            {
                Log.Info("Set time to a valid value, also if its differs from hostTime");
                pHostTime = new DateTime(1970, 1, 1);
                SetTime(pHostTime, pTse, pCertificateExpiration, false);
            }

            var tUpdateTimeCommand = new UpdateTimeCommand();
            tUpdateTimeCommand.Parameter = new UpdateTimeParameter(pHostTime);
            var tResult = pTse.RunCommand(tUpdateTimeCommand);
            if (tResult == null || tResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                var tMsg = "Updating Time failed";
                CustomInfos.Add(tMsg);
                throw new Exception(tMsg);
            }
        }

        private static void InitializeTSEIfNecessary(ATSE pTse, TSEInfoContent pInfoContent)
        {
            if (pInfoContent == null)
            {
                throw new ArgumentNullException();
            }

            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // Only the Initialized state skips the command. Any other state, including New, sends
            // it, and a failure throws.
            if (pInfoContent.InitializationState == TSEInitializationState.Initialized)
                return;

            var tInitializeCommand = new InitializeCommand();
            var tResult = pTse.RunCommand(tInitializeCommand);
            if (tResult == null || tResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                var tMsg = "Initializing Failed";
                CustomInfos.Add(tMsg);
                throw new Exception(tMsg);
            }

            CustomInfos.Add("TSE initialized");
        }

        private static void OpenErsIfNecessary(TSEInfoContent pInfoContent, ATSE pTse)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            if (pInfoContent == null)
            {
                throw new ArgumentNullException();
            }

            if (pInfoContent.TSESecurity == null)
            {
                throw new ArgumentException();
            }

            // The interface is enabled only when it is reported inactive. A failure throws
            // TSEException, which Connect does not catch.
            if (!pInfoContent.TSESecurity.InterfaceActive)
            {
                //only offered by swissbit
                var tInterfaceResult = pTse.RunCommand(new EnableAPICommand());
                if (tInterfaceResult == null || tInterfaceResult.ReturnValue != ReturnValues.EXECUTION_OK)
                {
                    var tMsg = "Enabling API Failed";
                    CustomInfos.Add(tMsg);
                    throw new TSEException(tMsg);
                }
            }
        }

        private static Boolean RunSelfTest(String pClientID, ATSE pTse, TSEInfoContent pTseInfo, Boolean pForceSelfTest = false)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException("pTse");
            }

            // The cached SelfTestPassed flag lets the device command be skipped. pForceSelfTest
            // bypasses it. A device error counts as not passed instead of throwing.
            if (!pForceSelfTest && pTseInfo != null && pTseInfo.TSESecurity != null && pTseInfo.TSESecurity.SelfTestPassed)
            {
                return true;
            }

            var tSelfTestCommand = new RunSelfTestCommand(pClientID);
            var tResult = pTse.RunCommand(tSelfTestCommand) as RunSelfTestResult;
            if (tResult == null || tResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                CustomInfos.Add("SelfTestDone: Result->False");
                return false;
            }
            CustomInfos.Add("SelfTestDone: Result->" + tResult.Passed.ToString());
            return tResult.Passed;
        }

        private static void RegisterClientIfNeccessary(String pClientID, ATSE pTse)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            CytaNex.Commands.AdditionalCommands.ListRegisteredClients.ListRegisteredClientsResult tList;

            tList = pTse.ListActiveClients();

            // Registration is skipped when the ID is already listed. A null list falls through to
            // registering.
            if (tList != null && tList.ClientIDs != null && tList.ClientIDs.Contains(pClientID))
            {
                return;
            }

            RegisterClientCommand tRegisterCommand = new RegisterClientCommand();
            tRegisterCommand.Parameter = new RegisterClientParameter(pClientID);
            var tRegisterResult = pTse.RunCommand(tRegisterCommand) as RegisterClientResult;
            if (tRegisterResult == null || tRegisterResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                var tMessage = "RegisterClient could not been done";
                CustomInfos.Add("Register client failed");
                throw new Exception(tMessage);
            }
            CustomInfos.Add("new client registered");
        }

        private static void AuthenticateUserByType(String pPin, TSEUserType pType, ATSE pTse)
        {
            var tUserId = pTse.GetUsers().GetUserByType(pType).UserID;
            AuthenticateUserParameter tAuthenticateUserParameter = new AuthenticateUserParameter
            {
                UserID = tUserId,
                Pin = pPin
            };
            // Created here as well because ChangeCredentialsIfNecessary is public and can reach
            // this method before Connect has created the list.
            if (CustomInfos == null)
            {
                CustomInfos = new List<string>();
            }

            AuthenticateUserResult tAuthenticateResult = pTse.AuthenticateUser(tAuthenticateUserParameter);
            if (tAuthenticateResult == null || tAuthenticateResult.AuthResult != AuthenticationResultEnum.Ok)
            {
                string tRetryMessage = "";
                if (tAuthenticateResult != null && tAuthenticateResult.RemainingRetries > 0)
                {
                    // RemainingRetries counts down from an assumed 3 attempts. For example, 2
                    // remaining gives "(1 / 3)" and 1 gives "(2 / 3)". Zero remaining or no result
                    // at all is reported as "(Blocked)".
                    var tCurrentTry = 3 - tAuthenticateResult.RemainingRetries;
                    tRetryMessage = "(" + tCurrentTry + " / 3)";
                }
                else
                {
                    tRetryMessage = "(Blocked)";
                }

                CustomInfos.Add("Login attempt " + tRetryMessage + " " + pType + " failed");
                if (tAuthenticateResult != null)
                {
                    throw new TSEAuthenticationException(pType, tAuthenticateResult.RemainingRetries,
                        tAuthenticateResult.AuthResult);
                }

                // A null result from the device is reported as 0 retries and Failed, so
                // the caller treats it like a blocked user.
                throw new TSEAuthenticationException(pType, 0, AuthenticationResultEnum.Failed);
            }
            CustomInfos.Add("Login attempt " + pType + " success");
        }

        private static void TryRegisterTaxID(String pTaxID, ATSE pTse)
        {
            try
            {
                RegisterTaxIDCommand tRegisterTax = new RegisterTaxIDCommand();
                tRegisterTax.Parameter = new RegisterTaxIDParameter(pTaxID);
                pTse.RunCommand(tRegisterTax);
            }
            catch (Exception)
            {
            }
        }

        public static void ChangeCredentialsIfNecessary(InitialPasswordState pPasswordsState, String pAdminPin,
            String pPUK, ATSE pTse)
        {
            if (pPasswordsState == null)
            {
                throw new ArgumentNullException();
            }

            if (pAdminPin == null)
            {
                throw new ArgumentNullException();
            }

            if (pPUK == null)
            {
                throw new ArgumentNullException();
            }

            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // The serial is read fresh from the device because the initial PUK and PINs are
            // derived from it.
            var tTSEInfoResult = pTse.GetTSEInfo();

            if (tTSEInfoResult == null)
            {
                throw new Exception("TSE info could not be read");
            }

            var tInitialSecurityValues =
                InitialPINCalculationHelper.CalculateInitialSecurityValues(tTSEInfoResult.SerialTSE);
            if (tInitialSecurityValues == null)
            {
                throw new Exception("Initial values could not be retrieved");
            }

            bool tCredentialsChanged = false;

            // Order matters: PUK first, then the admin PIN, then the TimeAdmin PIN. A failure
            // throws at once, and the steps already done stay changed on the device.
            if (!pPasswordsState.PUKChanged)
            {
                try
                {
                    ChangePUK(tInitialSecurityValues.InitialPUK, pPUK, pTse);
                }
                catch (Exception)
                {
                    throw;
                }

                tCredentialsChanged = true;
            }
            if (!pPasswordsState.AdminPinChanged)
            {
                try
                {
                    ChangePIN(TSEUserType.Admin, tInitialSecurityValues.InitialAdminPIN, pAdminPin, pTse);
                }
                catch (Exception )
                {
                    throw;
                }
                tCredentialsChanged = true;
            }

            if (!pPasswordsState.TimeAdminPinChanged)
            {
                try
                {
                    // The TimeAdmin PIN is always set to the standard value, never to a caller
                    // value.
                    ChangePIN(TSEUserType.TimeAdmin, tInitialSecurityValues.InitialTimeAdminPIN, CytaNex.Commands.ComposedCommands.Connect.ConnectionStandardParameter.StandardParameter.TimeAdminPin, pTse);
                }
                catch (Exception)
                {
                    throw;
                }

                tCredentialsChanged = true;
            }

            if (tCredentialsChanged)
                CustomInfos.Add("Credentials changed");
        }

        private static void ChangePUK(String pOldValue, String pNewValue, ATSE pTse)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            var tChangePuCommand = new ChangePUKCommand();
            var tParameter = new ChangePUKCommandParameter();
            tParameter.NewValue = pNewValue;
            tParameter.OldValue = pOldValue;
            tChangePuCommand.Parameter = tParameter;
            var tChangeResult = pTse.RunCommand(tChangePuCommand) as ChangePUKCommandResult;
            if (tChangeResult == null || tChangeResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                throw new Exception("PUK could not be changed");
            }
        }

        private static void ChangePIN(TSEUserType pType, String pOldValue, String pNewValue, ATSE pTse)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            if (String.IsNullOrEmpty(pOldValue))
            {
                throw new ArgumentNullException();
            }

            if (String.IsNullOrEmpty(pNewValue))
            {
                throw new ArgumentNullException();
            }

            var tUsers = pTse.GetUsers();
            if (tUsers == null)
            {
                throw new Exception();
            }

            var tUser = tUsers.GetUserByType(pType);
            if (tUser == null)
            {
                throw new Exception();
            }

            var tUserId = tUser.UserID;

            // The user must be logged in with the old PIN before the change command. A wrong old
            // PIN throws TSEAuthenticationException from here.
            AuthenticateUserByType(pOldValue, pType, pTse);
            var tChangePIN = new ChangePINCommand();
            var tParameter = new ChangePINCommandParameter();
            tParameter.NewValue = pNewValue;
            tParameter.OldValue = pOldValue;
            tParameter.UserID = tUserId;
            tChangePIN.Parameter = tParameter;
            var tChangeResult = pTse.RunCommand(tChangePIN) as ChangePINResult;
            if (tChangeResult == null || tChangeResult.ReturnValue != ReturnValues.EXECUTION_OK)
            {
                // This message also appears when changing the TimeAdmin PIN.
                throw new Exception("AdminPIN could not be changed");
            }
        }
    }
}
