/*
 * Drives a TSE device object into one of many named test states and returns the device info read
 * at the end. CreateState maps each TSETestStateEnum value to a builder method. Every builder
 * starts from a factory reset through SetFactoryDefault, either directly or through another
 * builder. The builders then connect, authenticate, block PINs or the PUK, write dummy data or run
 * example invoice transactions. Many builders chain into one another, and several write client
 * IDs, PINs and the PUK into the shared connection parameter before Connect, so later steps read
 * those values from it. Transactions use fixed example invoice parameters: a start is sent, and
 * optionally a finish carrying the returned transaction number.
 */
using System;
using System.Linq;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.General.Result;
using CytaNex.IF;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using CytaNex.TSE;

namespace CytaNex.State
{
    /// <summary>
    /// Holds no fields; the only state it touches is the TSE and the connection parameter handed
    /// in.
    /// </summary>
    public static class TestHelperTSEStateCreator
    {
        /// <summary>
        /// Creates a TSE state.
        /// </summary>
        /// <param name="pPara"></param>
        /// <returns></returns>
        public static TSEInfoResult CreateState(StateCreationParameter pPara)
        {
            // A null parameter object throws at once, but a null ConnectionParameter passes this
            // point; FactoryNew never reads it, while most other builders reject it or dereference
            // it later.
            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            // Overwrites any HostTime the caller set with one fixed value on every call, so each
            // builder sees the same HostTime; this is skipped when no connection parameter is
            // given.
            if (pPara.ConnectionParameter != null)
                pPara.ConnectionParameter.HostTime =
                    new DateTime(2020, 5, 1); //default Host Time.

            // Some enum values share a builder: PartlyInitialized and PartlyInitialized2 both go
            // to SetPartlyInitialized, and OtherClientOnly and InitializedStandardOtherClient both
            // go to SetUsedStateOtherClient. The admin-PIN states block user ID "1" and the
            // time-admin states block user ID "2".
            switch (pPara.StateToCreate)
            {
                case TSETestStateEnum.FactoryNew:
                    return SetFactoryDefault(pPara.TSE);

                case TSETestStateEnum.InitializedStandard:
                    return SetInitializeStandardCredentials(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.InitializedCustomCredentials:
                    return SetInitializedNonStandardCredentials(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.OpenTransactionsExists:
                    return SetOpenTransactionsExists(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.ClosedTransactionsExists:
                    return SetUsedState(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.OtherClientOnly:
                    return SetUsedStateOtherClient(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.OtherClientWithCustomCredentials:
                    return SetUsedStateOtherClientWithCustomCredentials(pPara.TSE, pPara.ConnectionParameter);

                // Runs twenty connect-and-transact rounds; SetUsedBySeveralClients shows which
                // client IDs come out of them.
                case TSETestStateEnum.MultipleOtherClients:
                    return SetUsedBySeveralClients(pPara.TSE, pPara.ConnectionParameter,
                        20);

                case TSETestStateEnum.MultipleClientsOpenTransactions:
                    return SetUsedBySeveralClientsWithOpenTransactions(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.UserSpaceAlmostFull:
                    return SetUserSpaceAlmostFull(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.UserSpaceFull:
                    return SetUserSpaceFull(pPara.TSE, pPara.ConnectionParameter);

                // CreateStandardTimeAdminBlocked blocks user "1", like the other admin-PIN states;
                // TimeAdminPinBlocked below goes to a builder that blocks user "2".
                case TSETestStateEnum.AdminPinBlocked:
                    return CreateStandardTimeAdminBlocked(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.TimeAdminPinBlocked:
                    return SetTimeAdminPinBlocked(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.PartlyInitialized:
                    return SetPartlyInitialized(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.PartlyInitialized2:
                    return SetPartlyInitialized(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.TSEDeactivated:
                    return DeactivateTSE(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.InitializedStandardOtherClient:
                    return SetUsedStateOtherClient(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.AdminPinBlockedCustomCredentials:
                    return SetAdminPinBlockedWithCustomCredentials(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.OversizedLogMessage:
                    return CreateOversizedLogMessage(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.HighSignatureCounter:
                    return CreateHighSignatureCounter(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.TimeAdminPINsetAnotherValue:
                    return OtherTimeAdminPIN(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.AdminPinBlockedOtherClient:
                    return SetAdminPinBlockedOtherClient(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.AdminPINAndPUKBlocked:
                    return BlockAdminAndPUK(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.CustomCredentialsAdminPINAndPUKAlmostBlocked:
                    return AlmostBlockAdminAndPUK(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.TimeAdminPinBlockedCustomCredentials:
                    return CreateCustomCredentialsTimeAdminBlocked(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.ClientMemoryFull:
                    return CreateClientMemoryFull(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.ClientMemoryFull16:
                    return CreateClientMemoryFull16(pPara.TSE, pPara.ConnectionParameter);

                case TSETestStateEnum.TransactionMemoryFull:
                    return CreateTransactionMemoryFull(pPara.TSE, pPara.ConnectionParameter);

                // Any enum value without a case here throws ArgumentOutOfRangeException and leaves
                // the TSE untouched.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Same as OpenTransactionsExists but with 1000 open transactions instead of 10 for the
        /// caller's client ID. Filling stops at the first start that fails, as
        /// SendRandomTransactions_AllOpen does.
        /// </summary>
        private static TSEInfoResult CreateTransactionMemoryFull(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            return SetOpenTransactionsExists(pParaTSE, pParaConnectionParameter, 1000);
        }

        /// <summary>
        /// Builds the OtherClientOnly state (client "AnotherClient" with 10 closed transactions),
        /// then tries to register 16 more clients. The returned info is read before the
        /// registrations, so it does not include them.
        /// </summary>
        private static TSEInfoResult CreateClientMemoryFull16(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            var result = SetUsedStateOtherClient(pParaTSE, pParaConnectionParameter);
            RegisterRandomClients(pParaTSE, pParaConnectionParameter, 16);
            return result;
        }

        /// <summary>
        /// Same as CreateClientMemoryFull16 but with 100 registration attempts; the info is again
        /// read before registering.
        /// </summary>
        private static TSEInfoResult CreateClientMemoryFull(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            var result = SetUsedStateOtherClient(pParaTSE, pParaConnectionParameter);
            RegisterRandomClients(pParaTSE, pParaConnectionParameter, 100);
            return result;
        }

        // Registers some clients with random Client Id.
        private static void RegisterRandomClients(ATSE pTSE, ConnectCommandParameter pPara, int pClientCount)
        {
            // Authenticates user "1" with the admin PIN from the parameter before registering,
            // with a single attempt; the login result is not checked.
            LoginUser(pTSE, "1", pPara.AdminPin);

            int registerCount = 0;
            // The client IDs are fixed strings, "RandomClient 0" up to "RandomClient {count-1}"; a
            // count of 16 ends at "RandomClient 15", so repeated calls use the same IDs.
            for (int i = 0; i < pClientCount; i++)
            {
                var para = new RegisterClientParameter { ClientID = "RandomClient " + i };
                var result = pTSE.RegisterClient(para);

                // The loop stops only when a result has both an exception and a return value other
                // than EXECUTION_OK; a failure shown only by the return value does not stop it.
                if (result.Exception != null && result.ReturnValue != ReturnValues.EXECUTION_OK)
                {
                    break;
                }

                registerCount++;
            }
        }

        /// <summary>
        /// Builds the custom-credentials state and then blocks user "2" through BlockUser. The info
        /// returned is the one read before the block, so it does not show the blocked time-admin
        /// PIN.
        /// </summary>
        private static TSEInfoResult CreateCustomCredentialsTimeAdminBlocked(ATSE pTse, ConnectCommandParameter pPara)
        {
            var result = SetInitializedNonStandardCredentials(pTse, pPara);
            BlockUser("2", pTse);
            return result;
        }

        private static TSEInfoResult AlmostBlockAdminAndPUK(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            // A null TSE throws here; a null connection parameter throws ArgumentNullException
            // later, inside SetInitializedNonStandardCredentials.
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Writes the custom admin PIN and PUK into the connection parameter, and the unblock
            // parameter below reads them back from it.
            SetInitializedNonStandardCredentials(pParaTSE, pParaConnectionParameter);
            // First blocks the admin PIN. Then two unblock attempts use the reversed PUK, which
            // differs from the real PUK unless the PUK is a palindrome. With "654321" the attempts
            // use "123456", which leaves the PUK one attempt short of blocking.
            BlockUser("1", pParaTSE);
            var para = new UnblockUserParameter
            {
                PUK = ReverseString(pParaConnectionParameter.PUK)
            };
            // NewPin reuses the current custom admin PIN taken from the parameter.
            para.NewPin = pParaConnectionParameter.AdminPin;
            para.UserID = "1";

            // This loop runs two times, for i = 0 and 1.
            for (int i = 0; i < 2; i++)
            {
                // Every result is ignored, so the final state depends only on how many attempts
                // are made.
                pParaTSE.UnblockUser(para);
            }

            // Info is read after the unblock attempts, so unlike some builders here it includes
            // the blocking steps.
            return pParaTSE.GetTSEInfo();
        }

        private static TSEInfoResult BlockAdminAndPUK(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            // Connects with the caller's credentials as given, unlike AlmostBlockAdminAndPUK,
            // which switches to the custom ones; the connection parameter is handed to Connect
            // without a null check.
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Resets and connects directly instead of going through
            // SetInitializeStandardCredentials, so an empty ClientID is not rejected here.
            SetFactoryDefault(pParaTSE);
            pParaTSE.Connect(pParaConnectionParameter);

            // The admin user is blocked first, and the PUK second; BlockPUK sends its unblock
            // requests for user "1".
            BlockUser("1", pParaTSE);

            BlockPUK(pParaTSE);

            return pParaTSE.GetTSEInfo();
        }

        /// <summary>
        /// Blocks the PUK.
        /// </summary>
        /// <param name="pTSE"></param>
        private static void BlockPUK(ATSE pTSE)
        {
            // Uses fixed values: PUK "abcdef", new PIN "12345", user "1". Three attempts are made,
            // every result is ignored, and nothing stops the loop early, unlike LoginUser.
            var para = new UnblockUserParameter
            {
                PUK = "abcdef",
                NewPin = "12345",
                UserID = "1"
            };
            for (int i = 0; i < 3; i++)
            {
                pTSE.UnblockUser(para);
            }
        }

        private static string ReverseString(string pPUK)
        {
            // Null and empty input both return an empty string, so a caller that stores the result
            // turns a null PIN into "".
            if (string.IsNullOrEmpty(pPUK))
            {
                return "";
            }

            // Builds the reversed copy one char at a time from LINQ's Reverse over the string;
            // "54321" gives "12345".
            var result = "";
            foreach (char c in pPUK.Reverse()) result += c;
            return result;
        }

        private static TSEInfoResult SetAdminPinBlockedOtherClient(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Switches the parameter's client ID to "AnotherClient" before connecting, so the
            // admin block happens under that ID, and the parameter keeps it afterwards. The
            // connection parameter is not null-checked.
            SetFactoryDefault(pParaTSE);
            pParaConnectionParameter.ClientID = "AnotherClient";
            pParaTSE.Connect(pParaConnectionParameter);
            BlockUser("1", pParaTSE);
            return pParaTSE.GetTSEInfo();
        }

        private static TSEInfoResult SetUsedStateOtherClientWithCustomCredentials(ATSE pTse, ConnectCommandParameter pConnectionPara)
        {
            // Writes the same custom PINs and PUK as SetInitializedNonStandardCredentials, plus
            // client "AnotherClient". SetUsedState then resets the TSE again, connects and runs 10
            // closed transactions.
            SetFactoryDefault(pTse);
            pConnectionPara.ClientID = "AnotherClient";
            pConnectionPara.TimeAdminPin = "54321";
            pConnectionPara.AdminPin = "54321";
            pConnectionPara.PUK = "654321";
            return SetUsedState(pTse, pConnectionPara);
        }

        private static TSEInfoResult OtherTimeAdminPIN(ATSE pTSE, ConnectCommandParameter pPara)
        {
            SetFactoryDefault(pTSE);
            // Reverses the configured time-admin PIN and connects with the result; "54321" becomes
            // "12345", and a null or empty PIN becomes "". pPara is read without a null check, so
            // it must not be null.
            var newPinPUK = ReverseString(pPara.TimeAdminPin);
            pPara.TimeAdminPin = newPinPUK;
            pTSE.Connect(pPara);

            return pTSE.GetTSEInfo();
        }

        private static TSEInfoResult CreateHighSignatureCounter(ATSE pTSE, ConnectCommandParameter pParameter)
        {
            // A null TSE returns null here, whereas the other builders throw
            // ArgumentNullException.
            if (pTSE == null)
            {
                return null;
            }

            SetFactoryDefault(pTSE);
            // The time value is taken once, so every UpdateTime call sends the same NewTime. No
            // Connect comes first, so the calls run on the freshly reset TSE.
            var para = new UpdateTimeParameter { NewTime = DateTime.Now };

            //create a high signature counter
            for (int i = 0; i < 1000000; i++)
            {
                // Makes one million calls with the same parameter object; results are ignored and
                // the loop never stops early.
                pTSE.UpdateTime(para);
            }

            return pTSE.GetTSEInfo();
        }

        /// <summary>
        /// Creates a transaction with international content, so that the log messages are too big
        /// </summary>
        /// <param name="pParaTSE"></param>
        /// <param name="pParaConnectionParameter"></param>
        /// <returns></returns>
        private static TSEInfoResult CreateOversizedLogMessage(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            // Both inputs are required, and either one being null throws before the TSE is
            // touched.
            if (pParaTSE == null || pParaConnectionParameter == null)
            {
                throw new ArgumentNullException();
            }

            SetInitializeStandardCredentials(pParaTSE, pParaConnectionParameter);
            // The oversized flag adds 25 extra payment entries to the finish parameter. The finish
            // result is discarded, and the TSE info is read afterwards.
            SendExampleInvoice_Closed(pParaTSE, pParaConnectionParameter.ClientID, true);
            return pParaTSE.GetTSEInfo();
        }

        private static TSEInfoResult SetAdminPinBlockedWithCustomCredentials(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Custom-credentials initialization followed by blocking user "1"; the info is read
            // after the block.
            SetInitializedNonStandardCredentials(pParaTSE, pParaConnectionParameter);
            BlockUser("1", pParaTSE);
            return pParaTSE.GetTSEInfo();
        }

        private static TSEInfoResult DeactivateTSE(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Each input gets its own check, and both throw ArgumentNullException without a
            // parameter name.
            if (pParaConnectionParameter == null)
            {
                throw new ArgumentNullException();
            }

            SetInitializeStandardCredentials(pParaTSE, pParaConnectionParameter);
            // Deactivation comes after a full standard initialization, so the TSE reaches this
            // call connected and set up.
            pParaTSE.DisableSecureElement();
            return pParaTSE.GetTSEInfo();
        }

        /// <summary>
        /// Creates a TSE that is not fully initialized
        /// </summary>
        /// <param name="pParaTSE"></param>
        /// <param name="pParaConnectionParameter"></param>
        /// <returns></returns>
        private static TSEInfoResult SetPartlyInitialized(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            SetFactoryDefault(pParaTSE);
            // The debug flag must be set before SetInitializeStandardCredentials runs its Connect,
            // and it is cleared right after, so later uses of the same TSE initialize fully again.
            pParaTSE.DebugDoNotFullyInitialize = true;
            SetInitializeStandardCredentials(pParaTSE, pParaConnectionParameter);
            pParaTSE.DebugDoNotFullyInitialize = false;
            return pParaTSE.GetTSEInfo();
        }

        /// <summary>
        /// Sets Admin Pin Blocked and Factory reset.
        /// </summary>
        /// <param name="pParaTSE"></param>
        /// <param name="pParaConnectionParameter"></param>
        /// <returns></returns>
        private static TSEInfoResult CreateStandardTimeAdminBlocked(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            // Standard initialization followed by blocking user "1"; the info is read after the
            // block.
            SetFactoryDefault(pParaTSE);
            SetInitializeStandardCredentials(pParaTSE, pParaConnectionParameter);
            BlockUser("1", pParaTSE);
            return pParaTSE.GetTSEInfo();
        }

        /// <summary>
        /// Logs in a user with the given pin, up to pMaxLoginCount times or until the pin is blocked.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pUserID"></param>
        /// <param name="pPin"></param>
        /// <param name="pMaxLoginCount"></param>
        private static void LoginUser(ATSE pTse, string pUserID, string pPin, int pMaxLoginCount = 1)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // Zero is treated as three attempts, a negative count makes no attempt at all, and the
            // default of 1 makes exactly one.
            if (pMaxLoginCount == 0)
            {
                pMaxLoginCount = 3;
            }

            var para = new AuthenticateUserParameter
            {
                UserID = pUserID,
                Pin = pPin
            };

            // Each attempt reuses the same parameter object with the given user ID and PIN.
            for (int i = 0; i < pMaxLoginCount; i++)
            {
                AuthenticateUserResult result = pTse.AuthenticateUser(para);

                // Only a PinIsBlocked result stops the loop early. A null result or any other
                // outcome, including success, does not, so with a count of 3 even an accepted PIN
                // is sent three times.
                if (result != null && result.AuthResult == AuthenticationResultEnum.PinIsBlocked)
                {
                    return;
                }
            }
        }


        private static TSEInfoResult SetTimeAdminPinBlocked(ATSE pParaTSE, ConnectCommandParameter pParaConnectionParameter)
        {
            if (pParaTSE == null)
            {
                throw new ArgumentNullException();
            }

            SetFactoryDefault(pParaTSE);
            SetInitializeStandardCredentials(pParaTSE, pParaConnectionParameter);
            // Blocks user "2" after a standard initialization, where the admin-PIN builders block
            // user "1".
            BlockUser("2", pParaTSE);
            return pParaTSE.GetTSEInfo();
        }

        private static void BlockUser(string pUserID, ATSE pParaTSE)
        {
            // Makes three login attempts with the fixed PIN "abcde" and stops earlier once
            // PinIsBlocked is reported; no attempt is made to log in with the real PIN.
            LoginUser(pParaTSE, pUserID, "abcde", 3);
        }


        /// <summary>
        /// Sets a TSE in the state Factory Default. It is left in the state "not initialized". Perfoms a factory-reset.
        /// </summary>
        /// <param name="pTse"></param>
        /// <returns></returns>
        private static TSEInfoResult SetFactoryDefault(ATSE pTse)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            // Resets first and then deletes the extra files. Every state CreateState builds starts
            // with this call, either directly or through another builder.
            pTse.FactoryReset();
            pTse.DeleteUncommonFiles();
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state UsedStated. It has done 10 standard transactions. Transactions are closed.
        /// One example for the CR is for Germany's DSFinV-K.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pPara"></param>
        /// <param name="pNumberTransactionsMade"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUsedState(ATSE pTse, ConnectCommandParameter pPara, int pNumberTransactionsMade = 10)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            // An empty ClientID is rejected with ArgumentNullException, the same exception a null
            // one gets.
            if (string.IsNullOrEmpty(pPara.ClientID))
            {
                throw new ArgumentNullException();
            }

            // Resets, connects with the parameter as given, and then finishes ten transactions by
            // default for its client ID.
            SetFactoryDefault(pTse);
            pTse.Connect(pPara);
            // Each transaction is started and then finished; a transaction that fails does not
            // stop the rest.
            SendRandomTransactions_AllFinished(pTse, pPara.ClientID, pNumberTransactionsMade);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state UsedStated. Somebody else did it. It done 10 standard transactions. Transactions are closed.
        /// Additionally, the 10 Invoices are attributed to another client.
        /// One example for the CR is for Germany's DSFinV-K.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pConnectionPara"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUsedStateOtherClient(ATSE pTse, ConnectCommandParameter pConnectionPara)
        {
            // Only the connection parameter is checked here; a null TSE is caught by
            // SetFactoryDefault.
            if (pConnectionPara == null)
            {
                throw new ArgumentNullException(nameof(pConnectionPara));
            }

            SetFactoryDefault(pTse);
            // Overwrites the parameter's ClientID with "AnotherClient". SetUsedState then resets
            // the TSE again before connecting under that ID.
            pConnectionPara.ClientID = "AnotherClient";
            return SetUsedState(pTse, pConnectionPara);
        }

        /// <summary>
        /// Sets a TSE in the state of Open transactions exist. It has done 10 standard transactions. All transactions are still open.
        /// One example for the CR is for Germany's DSFinV-K.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pPara"></param>
        /// <param name="pNumberTransactionsMade"></param>
        /// <returns></returns>
        private static TSEInfoResult SetOpenTransactionsExists(ATSE pTse, ConnectCommandParameter pPara, int pNumberTransactionsMade = 10)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pPara.ClientID))
            {
                throw new ArgumentNullException();
            }

            // Resets and connects like SetUsedState, but the transactions are only started. Unlike
            // the finished variant, filling stops at the first start that fails.
            SetFactoryDefault(pTse);
            pTse.Connect(pPara);
            SendRandomTransactions_AllOpen(pTse, pPara.ClientID, pNumberTransactionsMade);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state Initialized (= SetUp is perfomed)
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pPara"> Connection parameter</param>
        /// <returns></returns>
        private static TSEInfoResult SetInitializeStandardCredentials(ATSE pTse, ConnectCommandParameter pPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pPara.ClientID))
            {
                throw new ArgumentNullException();
            }

            // Initialization here is only a reset plus one Connect with the parameter's own
            // credentials and client ID.
            SetFactoryDefault(pTse);
            pTse.Connect(pPara);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state Initialized (= SetUp is perfomed) with different (than standard) Credentials
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pPara"> Connection parameter; its credentials (Admin Pin, Time Pin, PUK) are replaced by custom ones</param>
        /// <returns></returns>
        private static TSEInfoResult SetInitializedNonStandardCredentials(ATSE pTse, ConnectCommandParameter pPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pPara.ClientID))
            {
                throw new ArgumentNullException();
            }

            SetFactoryDefault(pTse);
            // The custom PINs and PUK are written into the parameter before Connect. Callers that
            // go on using the same parameter, such as AlmostBlockAdminAndPUK reversing the PUK,
            // work with these values.
            pPara.AdminPin = "54321";
            pPara.TimeAdminPin = "54321";
            pPara.PUK = "654321";
            pTse.Connect(pPara);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Like SetInitializeStandardCredentials, but after requiring a non-empty ClientID it
        /// replaces that ID with "AnotherClient" before connecting.
        /// </summary>
        private static TSEInfoResult SetInitializedByAnotherClient(ATSE pTse, ConnectCommandParameter pPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pPara.ClientID))
            {
                throw new ArgumentNullException();
            }

            SetFactoryDefault(pTse);
            pPara.ClientID = "AnotherClient";
            pTse.Connect(pPara);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state User space Almost full.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pConPara"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUserSpaceAlmostFull(ATSE pTse, ConnectCommandParameter pConPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pConPara == null)
            {
                throw new ArgumentNullException(nameof(pConPara));
            }

            // The connection parameter is only null-checked and never used, and the TSE is not
            // connected. The dummy-data call gets 200000 here and 1 in SetUserSpaceFull.
            SetFactoryDefault(pTse);
            pTse.WriteDummyData(200000);

            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state User space full.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pConPara"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUserSpaceFull(ATSE pTse, ConnectCommandParameter pConPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pConPara == null)
            {
                throw new ArgumentNullException(nameof(pConPara));
            }

            // Same reset-then-write sequence as SetUserSpaceAlmostFull, but with 1 passed to
            // WriteDummyData and still no Connect.
            SetFactoryDefault(pTse);
            pTse.WriteDummyData(1);
            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Some clients do some open transaction. One client has done closed and error transactions.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pConPara"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUsedBySeveralClientsWithOpenTransactions(ATSE pTse, ConnectCommandParameter pConPara)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pConPara == null)
            {
                throw new ArgumentNullException(nameof(pConPara));
            }

            SetFactoryDefault(pTse);
            // Closing transactions and deregistering clients are switched off in the parameter
            // before the first Connect. They stay off for the three later connects because the
            // same parameter object is reused.
            pConPara.AllowCloseTransactions = false;
            pConPara.AllowDeregisterClients = false;
            pTse.Connect(pConPara);
            // Ten open transactions, the default, for the caller's client ID; this stops at the
            // first failed start.
            SendRandomTransactions_AllOpen(pTse, pConPara.ClientID);
            // Clients "1", "2" and "3" each connect and finish one transaction, and the parameter
            // is left with ClientID "3".
            pConPara.ClientID = "1";
            pTse.Connect(pConPara);
            SendRandomTransactions_AllFinished(pTse, pConPara.ClientID, 1);
            pConPara.ClientID = "2";
            pTse.Connect(pConPara);
            SendRandomTransactions_AllFinished(pTse, pConPara.ClientID, 1);
            pConPara.ClientID = "3";
            pTse.Connect(pConPara);
            SendRandomTransactions_AllFinished(pTse, pConPara.ClientID, 1);

            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Sets a TSE in the state Used by several Clients. No transactions open.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pConPara"></param>
        /// <param name="pClientCount"></param>
        /// <returns></returns>
        private static TSEInfoResult SetUsedBySeveralClients(ATSE pTse, ConnectCommandParameter pConPara, int pClientCount)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException(nameof(pTse));
            }

            if (pConPara == null)
            {
                throw new ArgumentNullException(nameof(pConPara));
            }

            SetFactoryDefault(pTse);
            // Client deregistration is switched off on the TSE for the whole loop and switched
            // back on afterwards.
            pTse.DebugDeregisterClientsActive = false;
            for (int i = 0; i < pClientCount; i++)
            {
                pTse.Connect(pConPara);
                SendRandomTransactions_AllFinished(pTse, pConPara.ClientID);
                // The client ID changes only after each connect. With 20 rounds the IDs used are
                // the caller's own, then "0" to "18", and the parameter is left holding "19". An
                // empty caller ClientID makes the first SendExampleInvoice_Closed throw
                // ArgumentNullException.
                pConPara.ClientID = i.ToString();
            }

            pTse.DebugDeregisterClientsActive = true;

            return pTse.GetTSEInfo();
        }

        /// <summary>
        /// Creates a number of open Transactions for the given client. Therefore, "dummy" Invoices are generated.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pClientID"></param>
        /// <param name="pNumberTransactionsMade"></param>
        private static void SendRandomTransactions_AllOpen(ITSE pTse, string pClientID, int pNumberTransactionsMade = 10)
        {
            for (int i = 0; i < pNumberTransactionsMade; i++)
            {
                // Stops at the first start that fails, so fewer transactions than requested may
                // end up open.
                if (!SendExampleInvoice_Open(pTse, pClientID))
                {
                    break;
                }
            }
        }


        /// <summary>
        /// Starts an example invoice transaction without finishing it.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pClientID"></param>
        /// <returns></returns>
        private static bool SendExampleInvoice_Open(ITSE pTse, string pClientID)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            // A null or empty client ID throws ArgumentNullException before anything is sent.
            if (string.IsNullOrEmpty(pClientID))
            {
                throw new ArgumentNullException();
            }

            // Only a start is sent, so the transaction stays open on the TSE.
            var startIUParameter = CreateStartInvoiceParameter(pClientID);
            try
            {
                var result = pTse.StartTransaction(startIUParameter);
                // Failure means either an EXECUTION_FAILED return value or a stored exception; any
                // other return value counts as success.
                if (result.ReturnValue == ReturnValues.EXECUTION_FAILED || result.Exception != null)
                {
                    return false;
                }
            }
            catch (Exception)
            {
                // Exceptions thrown by StartTransaction are rethrown unchanged to the caller.
                throw;
            }

            return true;
        }

        /// <summary>
        /// Makes a number of Transactions, that are already closed for the client. Therefore, "dummy" Invoices are generated.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pClientID"></param>
        /// <param name="pNumberTransactionsMade"></param>
        private static void SendRandomTransactions_AllFinished(ITSE pTse, string pClientID, int pNumberTransactionsMade = 1)
        {
            for (int i = 0; i < pNumberTransactionsMade; i++)
            {
                // Each call starts and finishes one transaction; results are ignored and the loop
                // does not stop on failure.
                SendExampleInvoice_Closed(pTse, pClientID);
            }
        }

        /// <summary>
        /// Sends an examplary invoice to the TSE with dummy values.
        /// </summary>
        /// <param name="pTse"></param>
        /// <param name="pClientID"></param>
        /// <param name="pOversizedLogMessage"></param>
        /// <returns></returns>
        public static FinishTransactionResult SendExampleInvoice_Closed(ITSE pTse, string pClientID, bool pOversizedLogMessage = false)
        {
            if (pTse == null)
            {
                throw new ArgumentNullException();
            }

            if (string.IsNullOrEmpty(pClientID))
            {
                throw new ArgumentNullException();
            }

            // The finish parameter is built before the start call, and only its TransactionID is
            // filled in afterwards from the start result.
            var finishIUParameter = CreateEndInvoiceParameter(pClientID, pOversizedLogMessage);
            var startIUParameter = CreateStartInvoiceParameter(pClientID);
            var result = pTse.StartTransaction(startIUParameter);

            // A null start result skips the finish and returns null. A non-null result is finished
            // whatever its return value says.
            if (result != null)
            {
                finishIUParameter.TransactionID = result.TransactionNumber;
                return pTse.FinishTransaction(finishIUParameter);
            }

            return null;
        }

        private static FinishTransactionParameter CreateEndInvoiceParameter(string pClientID, bool pOversizedLogMessage = false)
        {
            FinishTransactionParameter endInvOutgoingAmount = new FinishTransactionParameter { ClientID = pClientID };
            // The tax amounts 3.5 and 2.5 add up to 6, the same as the single EUR cash payment of
            // 6.
            var processData = new InvoiceProcessData
            {
                Taxes = new TaxesList
                {
                    { TaxClassification.Standard, 3.5m },
                    { TaxClassification.Lowered, 2.5m }
                },
                PaymentAmounts = new PaymentAmounts
                {
                    { DSFinVKPaymentType.Bar, 6, CurrencyCodes.EUR }
                },
                DSFinVKProcessType = DSFinVKProcessType.Beleg
            };
            if (pOversizedLogMessage)
            {
                // Adds 25 cash payments of 10 each: one each in EGP, BSD, GIP and RUB, then 21 in
                // GEL. That gives 26 payment entries in all, against one without the flag.
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.EGP, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.BSD, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GIP, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.RUB, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
                processData.PaymentAmounts.Add(new PaymentAmount() { Amount = 10, CurrencyCode = CurrencyCodes.GEL, PaymentType = DSFinVKPaymentType.Bar});
            }
            endInvOutgoingAmount.ProcessData = processData;
            // The finish uses the same process type as the start built by
            // CreateStartInvoiceParameter.
            endInvOutgoingAmount.ProcessType = new ProcessDataDataType { AsEnum = AoProcessDataType.Kassenbeleg };
            return endInvOutgoingAmount;
        }

        private static TransactionStartParameter CreateStartInvoiceParameter(string pClientID)
        {
            TransactionStartParameter startInvOutgoingAmount = new TransactionStartParameter { ClientID = pClientID };
            // The start carries only the process type, with no taxes or payments; amounts are sent
            // only with the finish.
            var processData = new InvoiceProcessData
            {
                DSFinVKProcessType = DSFinVKProcessType.Beleg
            };
            startInvOutgoingAmount.ProcessData = processData;
            startInvOutgoingAmount.ProcessType = new ProcessDataDataType { AsEnum = AoProcessDataType.Kassenbeleg };
            return startInvOutgoingAmount;
        }
    }
}
