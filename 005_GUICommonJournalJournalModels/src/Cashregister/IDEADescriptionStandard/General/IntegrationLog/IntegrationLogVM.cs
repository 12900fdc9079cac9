/*
 * Exposes an integration log to the UI as three message lists, one each for errors, warnings and
 * info. IntegrationLogMessagesVM only holds an IntegrationLogMessages object and returns it
 * unchanged. IntegrationLogVM builds each per-type wrapper lazily on its first read by filtering
 * Model.Messages with GetByType, and caches it in a backing field. The cache is not tied to Model:
 * calling SetValues later leaves already-built lists unchanged until their setter is given null,
 * which makes the next read rebuild from the current Model.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog;
using TSE_GUICommon.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.IntegrationLog
{
    public class IntegrationLogMessagesVM : ABaseVM, IConvertableViewModel<IntegrationLogMessages>
    {
        /// <summary>
        /// Stores the given messages reference directly; no copy or filtering happens here.
        /// </summary>
        public IntegrationLogMessagesVM(IntegrationLogMessages pModel)
        {
            this.SetValues(pModel);
        }
        public IntegrationLogMessages Model { get; set; }

        public void SetValues(IntegrationLogMessages pModel)
        {
            this.Model = pModel;
        }

        public IntegrationLogMessages ToDataTransferObject()
        {
            return Model;
        }
    }

    public class IntegrationLogVM: ABaseVM, IConvertableViewModel<Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog.IntegrationLog>
    {

        public IntegrationLogVM(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog.IntegrationLog pModel)
        {
            this.SetValues(pModel);
        }

        /// <summary>
        /// Backing caches for the three filtered lists; null means not built yet.
        /// </summary>
        private IntegrationLogMessagesVM mErrorMessages;
        private IntegrationLogMessagesVM mWarningMessages;
        private IntegrationLogMessagesVM mInfoMessages;
        
        public IntegrationLogMessagesVM WarningMessages
        {
            get
            {
                // Built on first read without a change notification; only assigning through the
                // setter notifies listeners.
                if (mWarningMessages == null)
                {
                    // For example, if Model.Messages holds two warnings and one error, this wraps
                    // the two warnings, and ErrorMessages would wrap the one error.
                    mWarningMessages = new IntegrationLogMessagesVM(GetMessagesByType(IntegrationMessageType.Warning));
                }
                return mWarningMessages;    
            }
            set
            {
                mWarningMessages = value; 
                this.ThrowPropertyChangedEvent("WarningMessages");
            }
        }

        public IntegrationLogMessagesVM InfoMessages
        {
            get
            {
                if (mInfoMessages == null)
                {
                    mInfoMessages = new IntegrationLogMessagesVM(GetMessagesByType(IntegrationMessageType.Info));
                }
                return mInfoMessages;
            }
            set
            {
                mInfoMessages = value;
                this.ThrowPropertyChangedEvent("InfoMessages");
            }
        }

        public IntegrationLogMessagesVM ErrorMessages
        {
            get
            {
                if (mErrorMessages == null)
                {
                    mErrorMessages = new IntegrationLogMessagesVM(GetMessagesByType(IntegrationMessageType.Error));
                }
                return mErrorMessages;
            }
            set
            {
                mErrorMessages = value;
                this.ThrowPropertyChangedEvent("ErrorMessages");
            }
        }

        private IntegrationLogMessages GetMessagesByType(IntegrationMessageType pType)
        {
            // A missing log or message collection yields an empty list, so the getters never wrap
            // null.
            if (Model != null && Model.Messages != null)
            {
                return Model.Messages.GetByType(pType);
            }
            else
            {
                return new IntegrationLogMessages();   
            }
        }

        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog.IntegrationLog Model { get; set; }

        public void SetValues(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog.IntegrationLog pModel)
        {
            this.Model = pModel;
        }

        public Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.IntegrationLog.IntegrationLog ToDataTransferObject()
        {
            return Model;
        }
    }


}
