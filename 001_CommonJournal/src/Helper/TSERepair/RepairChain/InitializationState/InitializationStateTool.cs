/*
 * Checks that the TSE on the given drive reports the initialized state and that all its initial
 * credentials have been changed, and in fix mode tries to bring it there. Check reads the TSE info
 * from the drive and reports the first condition that fails. TrySolveProblems rereads the info and
 * changes the credentials first. If the state is still not initialized, it runs the drive's self
 * test, registers the management client when needed, enables the API and sends Initialize.
 */
using System;
using CytaNex.Commands.ComposedCommands.Connect;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using BribeLix;
using SwissbitTSE = BribeLix.BribelixTSE;

namespace Common_Journal.Helper.TSERepair.RepairChain.InitializationState
{
    public class InitializationStateTool : ARepairChainElement
    {
        public InitializationStateTool(RepairTool pOwner) :
            base(pOwner, "TSE-Init-State", RepairElementDevState.Stable)
        {
        }


        /// <summary>
        /// The state is tested before the credentials, so a TSE failing both reports only the
        /// state; missing TSE info throws instead of reporting a result.
        /// </summary>
        protected override bool Check(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }
            if (string.IsNullOrEmpty(pPara.DriveLetter))
            {
                throw new System.ArgumentException();
            }
            var tseInfo = TSEHelper.GetTSEInfoFromDrive(pPara.DriveLetter);
            if (tseInfo == null)
            {
                throw new Exception("could not load TSE info ");
            }
            if (!CheckInitializationState(tseInfo))
            {
                ReportNegativeResult(
                    "The init state is not as expected: " + tseInfo.InitializationState);
                return false;
            }
            if (!CheckPasswordStates(tseInfo))
            {
                ReportNegativeResult(
                    "The credentials were not changed all: " + tseInfo.InitialPasswordState);
                return false;
            }
            ReportPositiveResult("Init-Status der TSE ist OK");
            return true;
        }

        protected override bool TrySolveProblems(RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            // The info is read again here; a null value makes CheckPasswordStates throw
            // ArgumentNullException out of this method.
            var client = TSEHelper.GetTSEInfoFromDrive(pPara.DriveLetter);
            // Credentials are handled before the state, and a failure there ends the repair before
            // any initialization is tried.
            if (!CheckPasswordStates(client))
            {
                Log("Password state do not match");
                if (FixPasswordStates(client, pPara))
                {
                    Log("Password fixed", LogEntryType.Positive);
                }
                else
                {
                    ReportNegativeResult("Initialisierung konnte nicht beendet werden (Änderung Credentials)");
                    return false;
                }
            }
            // The state is tested on the info read before the credential change; the info is not
            // reread after that change.
            if (!CheckInitializationState(client))
            {
                if (FixInitializationState(client, pPara))
                {
                    ReportPositiveResult("Initialisierung durchgeführt / beendet");
                }
                else
                {
                    string out2 = "Initialisierungs-status konnte nicht behoben werden";
                    if (client != null)
                    {
                        // Values computed from the TSE serial are appended to the failure message.
                        var values = BribeLix.Helper.InitialPINCalculationHelper.CalculateInitialSecurityValues(client.TSESerial);
                        out2 += "Initiale Zugangsdaten waren: " + values;
                    }
                    ReportNegativeResult(out2);
                    return false;
                }
            }
            return true;
        }


        static bool CheckPasswordStates(BribeLix.FileInterpreter.WormInfo.Data.TSEInfoContent pNfo)
        {
            if (pNfo == null)
            {
                throw new System.ArgumentNullException();
            }
            if (pNfo.InitialPasswordState == null)
            {
                return false;
            }
            // A missing password state counts as unchanged; otherwise AllCredentialsChanged alone
            // decides.
            if (!pNfo.InitialPasswordState.AllCredentialsChanged())
            {
                return false;
            }

            return true;
        }

        static bool CheckInitializationState(BribeLix.FileInterpreter.WormInfo.Data.TSEInfoContent pNfo)
        {
            if (pNfo == null)
            {
                throw new System.ArgumentNullException();
            }

            // Any state other than Initialized counts as a failure.
            if (pNfo.InitializationState !=
                BribeLix.FileInterpreter.WormInfo.Data.TSEInitializationState.Initialized)
            {
                return false;
            }


            return true;
        }

        bool FixInitializationState(BribeLix.FileInterpreter.WormInfo.Data.TSEInfoContent pNfo, RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }

            // The standard management-software parameters supply the client ID for the self test
            // and the admin PIN for authentication.
            var connectParameter = ConnectionStandardParameter.StandardParameterManagementSoftware;
            if (connectParameter == null)
            {
                throw new Exception("internal error");
            }
            SwissbitTSE drive = new SwissbitTSE(pPara.DriveLetter);
            Log("Running selfTest. Please wait 30 seconds");
            // Only an EXECUTION_FAILED result is handled below; any other return value goes
            // straight on to enabling the API.
            var res = drive.RunSelfTest( new CytaNex.Commands.AdditionalCommands.SelfTest.RunSelfTestCommandParameter() { ClientID = connectParameter.ClientID});
            if (res == null)
            {
                Log("No respnse from selfTest");
                return false;
            }

            if (res.ReturnValue == CytaNex.Commands.General.Result.ReturnValues.EXECUTION_FAILED)
            {
                if (res.Exception == null || string.IsNullOrEmpty(res.Exception.Message))
                {
                    Log("No exception known", LogEntryType.Error);
                    return false;
                }
                // A ClientNotRegistered failure is handled by logging in as user "1" with the
                // admin PIN, registering the client and repeating the self test, which then has to
                // return EXECUTION_OK.
                if (res.Exception.Message.Contains("ClientNotRegistered"))
                {
                    Log("SelfTest failed: " + res.Exception.Message, LogEntryType.Warning);
                    Log("Authenticating");
                    var authRes = drive.AuthenticateUser(
                        new CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate.AuthenticateUserParameter()
                        {
                            UserID = 1.ToString(),
                            Pin = connectParameter.AdminPin
                        });
                    if (authRes.AuthResult == CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate
                            .AuthenticationResultEnum.Ok)
                    {
                        Log("Authenticating success", LogEntryType.Positive);
                        var tmpResult2 = drive.RegisterClient(
                            new CytaNex.Commands.AdditionalCommands.RegisterClient
                                .RegisterClientParameter() { ClientID = connectParameter.ClientID });
                        if (tmpResult2.ReturnValue == CytaNex.Commands.General.Result.ReturnValues.EXECUTION_OK)
                        {
                            Log("Client " + connectParameter.ClientID + " registered");
                            Log("Running selfTest. Please wait 30 seconds", LogEntryType.Info);
                            res = drive.RunSelfTest(new CytaNex.Commands.AdditionalCommands.SelfTest.RunSelfTestCommandParameter() { ClientID = connectParameter.ClientID });
                            if (res.ReturnValue != CytaNex.Commands.General.Result.ReturnValues.EXECUTION_OK)
                            {
                                Log("SelfTest still failing", LogEntryType.Error);
                                return false;
                            }
                        }
                        else
                        {
                            Log("Client could not be registered");
                            return false;
                        }
                    }
                    else
                    {
                        Log("Authenticating failed", LogEntryType.Error);
                        return false;
                    }
                }
                else
                {
                    // Other self-test failures are only logged, and the method still goes on to
                    // enable the API and initialize.
                    Log("Unhandled exception: " + res.Exception.Message, LogEntryType.Error);
                }
            }

            Log("Enabling API");
            // Enabling the API has to succeed before Initialize is sent; the method's result is
            // that of Initialize.
            var tmpResult = drive.EnableAPI();
            if (tmpResult.ReturnValue != CytaNex.Commands.General.Result.ReturnValues.EXECUTION_OK)
            {
                Log("Enabling API failed", LogEntryType.Error);
                return false;
            }
            var dummyCommand = drive.Initialize(
                new CytaNex.Commands.BaseCommands.Initiliaze.InitializeParameter());
            if (dummyCommand == null) return false;
            return dummyCommand.ReturnValue == CytaNex.Commands.General.Result.ReturnValues.EXECUTION_OK;
        }

        bool FixPasswordStates(BribeLix.FileInterpreter.WormInfo.Data.TSEInfoContent pNfo, RepairParameter pPara)
        {
            if (pPara == null)
            {
                throw new System.ArgumentNullException();
            }


            if (pNfo == null)
            {
                throw new System.ArgumentNullException();
            }

            var connectParameter = ConnectionStandardParameter.StandardParameterManagementSoftware;
            if (connectParameter == null)
            {
                throw new Exception("internal error");
            }
            SwissbitTSE drive = new SwissbitTSE(pPara.DriveLetter);
            // The self-test result is not checked here; the credential change below runs either
            // way.
            drive.RunSelfTest(
                new CytaNex.Commands.AdditionalCommands.SelfTest.RunSelfTestCommandParameter()
                    { ClientID = connectParameter.ClientID });
            try
            {
                // The helper gets the password state read earlier, the admin PIN and the PUK; any
                // exception it throws is logged and turns into false.
                BribeLix.Helper.SwissbitConnectionHelper.ChangeCredentialsIfNecessary(pNfo.InitialPasswordState,
                    connectParameter.AdminPin, connectParameter.PUK, drive);
            }
            catch (Exception exc)
            {
                Log("Changing credentials failed: " + exc.Message, LogEntryType.Error);
                return false;
            }

            return true;
        }
    }
}
