/*
 * Wraps a cash register journal model for a WPF view and runs the lookup of a log message when a
 * link is clicked. The constructor stores the model, hides the security and loading areas, and
 * sets up three flows. Raising LogMessageLinkClicked starts the security list's LogMessageFinder
 * worker with the link. The worker's completion puts the found message into SelectedLogMessage and
 * hides the loading indicator. Each security entry's interpreter worker reports its progress to
 * BackgroundWorkerStatusHandler. The Security list is built lazily from the model's available
 * security data, so Model must be set before Security is first read.
 */
using System.ComponentModel;
using System.Windows;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using Common_Journal.JournalModels.General.DataModel;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;
using GUI_Common_Journal.JournalModels.Security;
using GUI_Common_Journal.JournalModels.Security.List;
using TSE_GUICommon.IF.LogMessageLink;
using TSE_GUICommon.LogMessages;

namespace GUI_Common_Journal.JournalModels.Cashregister
{
    public abstract class ACashregisterJournalModelVM : AJournalDataModelVM, IConvertableViewModel<ACashregisterJournalModel>
    {
        private SecurityDataModelListVM mSecurity;
        private LogMessageLinkListVM mLogMessageLinks;
        private Visibility mSecurityVisibility;
        private LogMessageVM mSelectedLogMessage;
        private Visibility mLogMessageLoadingVisibility;

        protected ACashregisterJournalModelVM(ACashregisterJournalModel pModel) : base(pModel)
        {
            // SetValues has to run before Security is read below, because the lazy Security getter
            // builds its list only when Model is not null.
            SetValues(pModel);
            SecurityVisibility = Visibility.Collapsed;
            LogMessageLoadingVisibility =Visibility.Collapsed;
            // The view model listens to its own event, so every raise through
            // OnLogMessageLinkClicked leads to a log message search.
            LogMessageLinkClicked += LogMessageLinkSelectedHandler;

            if (Security != null && Security.Items != null)
            {
                var tmpDataModelList = Security.Model;
                if (tmpDataModelList != null && tmpDataModelList.LogMessageFinder != null)
                {
                    // This subscribes to the finder of the list that exists at construction. A
                    // list assigned later through the Security setter is not hooked up.
                    tmpDataModelList.LogMessageFinder.RunWorkerCompleted += LogMessageFinderCompletedHandler;
                }

                foreach (var securityDataModelVM in Security.Items)
                {
                    if (securityDataModelVM != null && securityDataModelVM.Model != null)
                    {
                        var tmpSecurityDataModel = securityDataModelVM.Model;
                        if (tmpSecurityDataModel.InterpreteWorker != null)
                        {
                            tmpSecurityDataModel.InterpreteWorker.ProgressChanged += BackgroundWorkerStatusHandler;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// On error or cancellation only the loading indicator is hidden, and the previously
        /// selected message stays. Otherwise the result is cast with as, so a result that is not a
        /// LogMessage becomes null. It is wrapped in a new LogMessageVM, which is made visible
        /// after the indicator is hidden.
        /// </summary>
        private void LogMessageFinderCompletedHandler(object pSender, RunWorkerCompletedEventArgs pE)
        {
            if (pE.Error != null || pE.Cancelled)
            {
                LogMessageLoadingVisibility = Visibility.Collapsed;
                return;
            }

            var message = pE.Result as LogMessage;

            SelectedLogMessage = new LogMessageVM(message);
            LogMessageLoadingVisibility = Visibility.Collapsed;
            SelectedLogMessage.SetVisible(true);
        }

        public Visibility LogMessageLoadingVisibility
        {
            get => mLogMessageLoadingVisibility;
            set { mLogMessageLoadingVisibility = value; ThrowPropertyChangedEvent(nameof(LogMessageLoadingVisibility)); }
        }

        public Visibility SecurityVisibility
        {
            get => mSecurityVisibility;
            set { mSecurityVisibility = value; ThrowPropertyChangedEvent(nameof(SecurityVisibility)); }
        }

     
        public SecurityDataModelListVM Security
        {
            get
            {
                // The list is built on first read when a model is present. Only the setter raises
                // a change notification; the lazy creation here does not.
                if (mSecurity == null && Model != null)
                {
                    mSecurity = new SecurityDataModelListVM(Model.AvailableSecurity);
                }

                return mSecurity;
            }
            set
            {
                mSecurity = value;
                ThrowPropertyChangedEvent(nameof(Security));
            }
        }

        public LogMessageVM SelectedLogMessage
        {
            get
            {
                // An invisible placeholder is returned instead of null, so bindings have an object
                // to read until a search result replaces it.
                if (mSelectedLogMessage == null)
                {
                    mSelectedLogMessage = new LogMessageVM(null);
                    mSelectedLogMessage.SetInvisible();
                }

                return mSelectedLogMessage;
            }
            set
            {
                mSelectedLogMessage = value;
                ThrowPropertyChangedEvent(nameof(SelectedLogMessage));
            }
        }

     
        public ACashregisterJournalModel Model { get; set; }

        public void SetValues(ACashregisterJournalModel pModel)
        {
            Model = pModel;
        }

        public ACashregisterJournalModel ToDataTransferObject()
        {
            return Model;
        }


        /// <summary>
        /// Each guard returns before the loading indicator is shown. The search starts only when
        /// the finder exists and is idle. A click during a running search shows the indicator
        /// without starting a second run, and the running search's completion hides it.
        /// </summary>
        private void LogMessageLinkSelectedHandler(object pSender, LogMessageLinkClickedEventArgs pArgs)
        {
            if (Security == null)
            {
                return;
            }

            if (pArgs == null || pArgs.Link == null)
            {
                return;
            }

            var tmpModel = Security.Model;

            if (tmpModel == null)
            {
                return;
            }

            LogMessageLoadingVisibility = Visibility.Visible;

            if (tmpModel.LogMessageFinder != null && !tmpModel.LogMessageFinder.IsBusy)
            {
                tmpModel.LogMessageFinder.RunWorkerAsync(pArgs.Link);
            }
        }

        public delegate void LogMessageLinkClickedEvent(object pSender, LogMessageLinkClickedEventArgs pArgs);

        public event LogMessageLinkClickedEvent LogMessageLinkClicked;

        protected virtual void OnLogMessageLinkClicked(object pSender, LogMessageLinkClickedEventArgs pArgs)
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null reference.
            var tmpEvent = LogMessageLinkClicked;
            if (tmpEvent != null)
            {
                tmpEvent(pSender, pArgs);
            }
        }

        public class LogMessageLinkClickedEventArgs
        {
            public LogMessageLinkClickedEventArgs(LogMessageLink pLink)
            {
                Link = pLink;
            }

            public LogMessageLink Link { get; set; }
        }
    }
}
