/*
 * Drives a quick TSE login from the UI. It holds a ConnectCommandParameterVM whose values are sent
 * to ATSE.Connect on a BackgroundWorker, and it uses SetView to switch the message text, color and
 * field visibilities as the attempt progresses. Connect shows the login-attempt view, raises
 * ConnectionStarted and starts the worker. The worker turns IO and TSE exceptions into a
 * NotConnected result. The completion handler then either routes a failure to
 * HandleConnectionException or raises ConnectionAttemptFinished with the result and the TSE. A
 * busy worker is not restarted, so only one attempt runs at a time.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.TSE;
using BribeLix.Helper;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Result;
using TSE_GUICommon.General;
using Connect_CmdPara = CytaNex.Commands.ComposedCommands.Connect.ConnectCommandParameter;
using Connect_CmdResult = CytaNex.Commands.ComposedCommands.Connect.ConnectCommandResult;

namespace TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect
{
    public sealed class QuickConnectTSEVM : ABaseVM
    {
        #region Deligates and Events

        /// <summary>
        /// Raised from the worker's completion handler after an attempt that produced no exception;
        /// it carries the result and the TSE.
        /// </summary>
        public delegate void ConnectionAttemptFinishedEvent(object pSender, ConnectionAttemptFinishedEventArgs pArgs);
        public event ConnectionAttemptFinishedEvent ConnectionAttemptFinished;

        /// <summary>
        /// Raised by Connect just before the worker starts; its arguments carry no data and are
        /// null when raised from Connect.
        /// </summary>
        public delegate void ConnectionstartedEvent(object pSender, ConnectionstartedEventArgs pArgs);
        public event ConnectionstartedEvent ConnectionStarted;

        #endregion

        #region Classes

        public class ConnectionAttemptFinishedEventArgs
        {
            /// <summary>
            /// A null result leaves every property at its default, so TSE is null and PositiveState
            /// is false even when pTSE was given.
            /// </summary>
            public ConnectionAttemptFinishedEventArgs(ConnectCommandResult pResult, ATSE pTSE)
            {
                if (pResult == null)
                {
                    return;
                }

                ConnectionResult = pResult;
                // Computed once at construction, so later changes to ConnectionResult do not
                // update it.
                PositiveState = pResult.HasPositiveConnectionState();
                TSE = pTSE;
            }

            public ATSE TSE { get; set; }

            public bool PositiveState { get; set; }

            public ConnectCommandResult ConnectionResult { get; set; }
        }

        public class ConnectionstartedEventArgs
        {
            public ConnectionstartedEventArgs()
            {

            }
        }
        #endregion

        #region Private Members

        private RelayCommand mDoLoginCommand;
        private string mMessage;
        private ConnectCommandParameterVM mConnectionParameter;
        private ConnectCommandResultVM mConnectionResult;
        /// <summary>
        /// Created lazily by the ConnectionWorker getter, which attaches the DoWork and
        /// RunWorkerCompleted handlers once, at creation.
        /// </summary>
        private BackgroundWorker mConnectionWorker;
        private string mConnectAttemptMessage;
        private Visibility mLoginAttemptVisibility;
        private SolidColorBrush mMessageColor;
        private Visibility mHeaderVisibility;

        #endregion

        #region Properties

        /// <summary>
        /// Set only in the constructor; a null TSE makes Connect show the NoTSE view instead of
        /// starting the worker.
        /// </summary>
        private ATSE TSE { get; set; }

        /// <summary>
        /// Read by SetView for the UserBlocked case: when false, no PIN or PUK fields are offered
        /// and a message pointing to the repair tool is shown instead.
        /// </summary>
        public bool PUKEntryAllowed { get; set; }


        /// <summary>
        /// Resets the view to a baseline first: black message, header shown, progress hidden and
        /// all parameter inputs collapsed. It then applies only what pType needs, so each call
        /// fully replaces the previous view's state. With no ConnectionParameter it stops after the
        /// baseline.
        /// </summary>
        private void SetView(ViewType pType)
        {
            MessageColor = new SolidColorBrush(Colors.Black);
            HeaderVisibility = Visibility.Visible;
            LoginAttemptVisibility = Visibility.Collapsed;
            if (ConnectionParameter != null)
            {
                ConnectionParameter.ClientIDVisibility = Visibility.Collapsed;
                ConnectionParameter.PUKVisibility = Visibility.Collapsed;
                ConnectionParameter.TimeAdminPinVisibility = Visibility.Collapsed;
                ConnectionParameter.AdminPINVisibility = Visibility.Collapsed;
                ConnectionParameter.SetInvisible();
            }
            else
            {
                //no need to continue. There is no parameter
                return;
            }

            // Hidden is the baseline itself, so nothing more is set and the localized texts are
            // not needed.
            if (pType == ViewType.Hidden)
            {
                return;
            }

            string msgConnectionAttempt = "ConnectionAttempt. This could last up to 30 seconds. Please wait... ";
            string msgAuthFailed = "The authentication has failed. Please try again";
            string msgUserBlocked = "The access to the TSE was blocked. Please enter new PIN and PUK";

            // Only these three messages have English and German variants. The culture name is
            // lower-cased before comparing, so "de-DE" selects German. The remaining messages
            // below are German only.
            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            if (!string.IsNullOrEmpty(currentCulture.Name) && currentCulture.Name.ToLower() == "de-de")
            {
                msgConnectionAttempt = "Verbindungsversuch. Dies kann ca. 30 Sekunden dauern. Bitte warten...";
                msgAuthFailed = "Authentifizierung ist fehlgeschlagen";
                msgUserBlocked = "Der Zugang wurde blockiert. Bitte entsperren und neuen PIN festlegen";
            }

            switch (pType)
            {

                case ViewType.LoginAttempt:

                    Message = msgConnectionAttempt;
                    LoginAttemptVisibility = Visibility.Visible;
                    break;

                case ViewType.AuthenticationException:

                    Message = msgAuthFailed;
                    // Shows only the admin PIN input so the login can be retried with a different
                    // PIN.
                    ConnectionParameter.AdminPINVisibility = Visibility.Visible;
                    ConnectionParameter.SetVisible(true);

                    break;

                case ViewType.UserBlocked:

                    Message = msgUserBlocked;
                    // With PUK entry disabled, the blocked message is replaced and all inputs stay
                    // collapsed from the baseline, so there is no way to unblock from this view.
                    if (!PUKEntryAllowed)
                    {
                        Message = "Der Zugang ist blockiert. Das Entsperren durch eine PUK wurde hier deaktiviert. Bitte führen Sie das automatische Reparatur-Tool aus";
                    }
                    else
                    {
                        ConnectionParameter.SetVisible(true);

                        ConnectionParameter.AdminPINVisibility = Visibility.Visible;
                        ConnectionParameter.PUKVisibility = Visibility.Visible;
                    }
                    break;

                case ViewType.NoTSE:

                    Message = "Es befindet sich keine TSE im Laufwerk";
                    break;

                case ViewType.Connected:
                    SetInvisible();
                    break;

                case ViewType.Problem:
                    {
                        // Problem does not set Message; it keeps the text
                        // HandleConnectionException assigned just before calling SetView, and only
                        // recolors it and hides the header.
                        MessageColor = new SolidColorBrush(Colors.IndianRed);
                        HeaderVisibility = Visibility.Collapsed;
                        break;
                    }
                default:
                    // Any enum value not handled above fails here rather than leaving a half-set
                    // view.
                    throw new ArgumentOutOfRangeException("pType", pType, null);
            }
        }

        public Visibility HeaderVisibility
        {
            get { return mHeaderVisibility; }
            set
            {
                mHeaderVisibility = value;
                ThrowPropertyChangedEvent("HeaderVisibility");
            }
        }

        public SolidColorBrush MessageColor
        {
            get { return mMessageColor; }
            set
            {
                mMessageColor = value;
                ThrowPropertyChangedEvent("MessageColor");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Without an explicit parameter, the management-software standard parameter is used. In
        /// both cases the time admin PIN is then taken from StandardParameter when one exists and
        /// its input is hidden. PUK is emptied, so the login command becomes executable only
        /// through an admin PIN until the blocked view asks for a PUK.
        /// </summary>
        public QuickConnectTSEVM(ATSE pTse, Connect_CmdPara pPara = null, bool pPukEntryAllowed = true)
        {
            PUKEntryAllowed = pPukEntryAllowed;
            if (pPara != null)
            {
                ConnectionParameter = new ConnectCommandParameterVM(pPara);
            }
            else
            {
                ConnectionParameter = new ConnectCommandParameterVM(ConnectionStandardParameter.StandardParameterManagementSoftware);
            }

            var stdPara = ConnectionStandardParameter.StandardParameter;
            ConnectionParameter.TimeAdminPinVisibility = Visibility.Collapsed;
            if (stdPara != null)
            {
                ConnectionParameter.TimeAdminPIN = stdPara.TimeAdminPin;
            }
            ConnectionParameter.PUK = "";

            TSE = pTse;
            // Starts with the view hidden; SetView is first called when Connect runs or an attempt
            // fails.
            SetInvisible();
        }

        #endregion

        #region Login workflow

        public Visibility LoginAttemptVisibility
        {
            get { return mLoginAttemptVisibility; }
            set
            {
                mLoginAttemptVisibility = value;
                ThrowPropertyChangedEvent("LoginAttemptVisibility");
            }
        }

        public ConnectCommandParameterVM ConnectionParameter
        {
            get { return mConnectionParameter; }
            set
            {
                mConnectionParameter = value;
                ThrowPropertyChangedEvent("ConnectionParameter");
            }
        }

        public string ConnectAttemptMessage
        {
            get { return mConnectAttemptMessage; }
            set
            {
                mConnectAttemptMessage = value;
                ThrowPropertyChangedEvent("ConnectAttemptMessage");
            }
        }
        public ConnectCommandResultVM ConnectionResult
        {
            get { return mConnectionResult; }
            set
            {
                mConnectionResult = value;
                ThrowPropertyChangedEvent("ConnectionResult");
            }
        }

        public string Message
        {
            get { return mMessage; }
            set
            {
                mMessage = value;
                ThrowPropertyChangedEvent("Message");
            }
        }

        public RelayCommand DoLoginCommand
        {
            get
            {
                // Created on first access; it runs Connect and is enabled only while
                // DoLoginCommandCanExecute returns true.
                return mDoLoginCommand ?? (mDoLoginCommand = new RelayCommand(DoLoginCommandExecute, DoLoginCommandCanExecute));
            }
        }

        private void DoLoginCommandExecute(object pObj)
        {
            Connect();
        }

        public bool Cancellation { get; set; }

        private bool DoLoginCommandCanExecute(object pObj)
        {
            if (ConnectionParameter == null)
                return false;
            return ConnectionParameter.ParameterComplete();
        }

        public BackgroundWorker ConnectionWorker
        {
            get
            {
                if (mConnectionWorker == null)
                {
                    mConnectionWorker = new BackgroundWorker();
                    mConnectionWorker.DoWork += ConnectionWorkerDoWork;
                    mConnectionWorker.RunWorkerCompleted += ConnectionWorkerCompleted;
                }
                return mConnectionWorker;
            }
        }

        /// <summary>
        /// Runs on a worker thread and touches no view properties; it only calls _Connect and
        /// stores the outcome in pE.Result.
        /// </summary>
        private void ConnectionWorkerDoWork(object pSender, DoWorkEventArgs pE)
        {
            if (pE == null)
            {
                throw new ArgumentNullException();
            }

            var para = pE.Argument as Connect_CmdPara;

            try
            {
                pE.Result = _Connect(para);
            }
            catch (System.IO.IOException exc)
            {
                // An IOException is absorbed into a NotConnected result carrying the exception, so
                // the completion handler receives a normal result and routes it through
                // result.Exception.
                var result = new ConnectCommandResult
                {
                    ConnectionState = ConnectionState.NotConnected,
                    Exception = exc,
                };

                if (Log != null)
                {
                    Log.Warn(exc);
                }

                pE.Result = result;

            }
            catch (TSEException exc)
            {
                // TSEException is handled the same way as IOException but logged as an error
                // rather than a warning.
                var result = new ConnectCommandResult
                {
                    ConnectionState = ConnectionState.NotConnected,
                };
                if (Log != null)
                {
                    Log.Error(exc);
                }

                result.Exception = exc;
                pE.Result = result;

            }
            catch (Exception exc)
            {
                var result = new ConnectCommandResult
                {
                    ConnectionState = ConnectionState.NotConnected
                };
                if (Log != null)
                {
                    Log.Error(exc);
                }

                result.Exception = exc;
                pE.Result = result;
                // Rethrowing hands the exception to BackgroundWorker, which reports it through
                // pE.Error in ConnectionWorkerCompleted; the result assigned above is then not
                // delivered.
                throw;
            }
        }

        /// <summary>
        /// When the worker was started from the UI thread, BackgroundWorker raises this back on
        /// that thread, so setting view properties here is permitted.
        /// </summary>
        private void ConnectionWorkerCompleted(object pSender, RunWorkerCompletedEventArgs pE)
        {

            if (pE == null)
            {
                return;
            }

            // Error must be checked before Result, because BackgroundWorker throws when Result is
            // read on a run that ended with an exception.
            if (pE.Error != null)
            {
                HandleConnectionException(pE.Error);
                return;
            }

            ConnectCommandResult result = null;
            if (pE.Result != null)
            {
                result = pE.Result as ConnectCommandResult;
            }
            Log.Info("The connection-attempt finishes with result: " + result);
            // The result view model is replaced even on failure; a null result still yields a view
            // model built from an empty ConnectCommandResult.
            ConnectionResult = new ConnectCommandResultVM(result);
            // Exceptions absorbed in ConnectionWorkerDoWork arrive here, so
            // ConnectionAttemptFinished is raised only for attempts without an exception. A
            // NotConnected result that carries no exception is still reported as finished, with
            // PositiveState taken from the result.
            if (result != null && result.Exception != null)
            {
                HandleConnectionException(result.Exception);
                return;
            }

            OnConnectionAttemptFinished(this, new ConnectionAttemptFinishedEventArgs(result, TSE));
        }

        /// <summary>
        /// Blocked credentials get the PIN and PUK view; other authentication failures show the
        /// exception text with the admin PIN field. Communication and read/write errors show the
        /// Problem view. Other exception types also show the Problem view with the exception text.
        /// </summary>
        private void HandleConnectionException(Exception pExc)
        {
            // Returns right after the authentication branch, so the checks below only see other
            // exception types.
            if (pExc is TSEAuthenticationException)
            {
                var authExc = pExc as TSEAuthenticationException;
                if (authExc != null)
                {
                    if (authExc.AuthResult == AuthenticationResultEnum.PinIsBlocked)
                    {
                        Log.Info("The PIN of the TSE is blocked. Showing Userblocked view");
                        SetView(ViewType.UserBlocked);
                    }
                    else
                    {
                        Log.Info("There is an authenticationException. Showing Login");
                        Message = authExc.Message;
                        SetView(ViewType.AuthenticationException);
                    }
                    return;
                }
            }
            // The three checks below are separate ifs. The last one covers everything that is
            // neither TSEUnexpectedResponseException nor IOException, so each exception type gets
            // exactly one Problem message.
            if (pExc is TSEUnexpectedResponseException)
            {
                Message = "Es gibt ein Problem bei der Kommunikation mit der TSE: " + pExc.Message;
                SetView(ViewType.Problem);
            }
            if(pExc is System.IO.IOException)
            {
                Message = "Es gibt ein Problem beim Lesen oder Schreiben: " + pExc.Message;
                // Appends a hint about the TSE's hardware write-protect switch when the IO message
                // contains the German word for write-protected.
                if(!String.IsNullOrEmpty(pExc.Message) && pExc.Message.Contains("schreibgeschützt"))
                {
                    Message += " Bitte prüfen sie den Hardware-Switch für den Schreibschutz der TSE";
                }
                SetView(ViewType.Problem);
            }
            if (!(pExc is TSEUnexpectedResponseException) && !(pExc is System.IO.IOException))
            {
                Message = "Es gibt ein Problem bei der Verbindung mit der TSE: " + pExc.Message;
                SetView(ViewType.Problem);
            }
        }

        /// <summary>
        /// A missing TSE raises a plain Exception, which ConnectionWorkerDoWork logs and rethrows,
        /// so it reaches the completion handler through pE.Error.
        /// </summary>
        private Connect_CmdResult _Connect(Connect_CmdPara pParameter)
        {

            if (TSE == null)
            {
                throw new Exception("Internal error: TSE is not set");
            }

            return TSE.Connect(pParameter);

        }

        /// <summary>
        /// Makes the connection attempt.
        /// Depending on the result a new workflow starts from this point
        /// </summary>
        public void Connect()
        {
            // A missing parameter is treated as an error, while a missing TSE is an expected case
            // shown to the user through the NoTSE view.
            if (ConnectionParameter == null)
            {
                throw new Exception("NoParameter ");
            }

            if (TSE == null)
            {
                SetView(ViewType.NoTSE);
                return;
            }

            Connect_CmdPara para = ConnectionParameter.ToDataTransferObject();
            if (para == null)
            {
                throw new Exception("NoParameter");
            }

            // The login-attempt view is set before the busy check, so a second request during a
            // running attempt updates the view but starts nothing.
            SetView(ViewType.LoginAttempt);

            Log.Info("Trying to connect to TSE");

            // The getter always creates the worker, so it is never null here. The IsBusy check
            // prevents a second RunWorkerAsync call, which BackgroundWorker would reject while an
            // attempt is still running.
            if (ConnectionWorker != null && !ConnectionWorker.IsBusy)
            {
                OnConnectionStarted(this);
                ConnectionWorker.RunWorkerAsync(para);
            }
            else
            {
                Log.Info("The connection-thread is already busy");
            }

        }

        private void OnConnectionAttemptFinished(object pSender, ConnectionAttemptFinishedEventArgs pArgs)
        {
            // Copies the delegate to a local, so a handler that unsubscribes between the check and
            // the call cannot cause a null invocation.
            var ev = ConnectionAttemptFinished;
            if (ev != null)
            {
                ev(pSender, pArgs);
            }
        }

        private void OnConnectionStarted(object pPsender, ConnectionstartedEventArgs pPargs = null)
        {
            // Passes pPargs through unchanged, so subscribers receive null arguments when this is
            // called from Connect.
            if (ConnectionStarted != null)
            {
                ConnectionStarted(pPsender, pPargs);
            }
        }

        #endregion
    }
}
