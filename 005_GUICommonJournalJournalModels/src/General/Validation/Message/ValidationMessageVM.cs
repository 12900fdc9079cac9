/*
 * Mirrors a validation message into change-notifying properties for binding. SetValues copies
 * class, text and sender from the model and turns its details into a display string, while the
 * data-origin view model is built only when first read.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message
{
    using GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin;
    using GUI_Common_Journal.Common;
    using Common_Journal.JournalModels.General.Validation.Messages;

    public class ValidationMessageVM : ABaseVM, IConvertableViewModel<ValidationMessage>
    {
        private DataOriginInfoVM mDataOrigin;
        private string mMessage;
        private ValidationMessageClass mType;
        private string mSender;
        private string mValueMessageAsString;

        public ValidationMessageVM(ValidationMessage pModel)
        {
            SetValues(pModel);
        }

        public string Sender
        {
            get
            {
                return this.mSender;
            }

            set
            {
                this.mSender = value;
                ThrowPropertyChangedEvent("Sender");
            }
        }

        public string ValueMessageAsString
        {
            get
            {
                return this.mValueMessageAsString;
            }

            set
            {
                this.mValueMessageAsString = value;
                ThrowPropertyChangedEvent("ValueMessageAsString");
            }
        }

        public ValidationMessageClass Type
        {
            get
            {
                return this.mType;
            }

            set
            {
                this.mType = value;
                ThrowPropertyChangedEvent("Type");
            }
        }

        public string Message
        {
            get
            {
                return this.mMessage;
            }

            set
            {
                this.mMessage = value;
                ThrowPropertyChangedEvent("Message");
            }
        }

        /// <summary>
        /// Built lazily on first read from the model's data origin; a null origin becomes an empty
        /// one inside DataOriginInfoVM. This first creation raises no change notification, while
        /// the setter does.
        /// </summary>
        public DataOriginInfoVM DataOrigin
        {
            get
            {
                if (this.mDataOrigin == null)
                {
                    this.mDataOrigin = new DataOriginInfoVM(this.Model.DataOrigin);
                }

                return this.mDataOrigin;
            }

            set
            {
                this.mDataOrigin = value;
                ThrowPropertyChangedEvent("DataOrigin");
            }
        }

        public ValidationMessage Model { get; set; }

        /// <summary>
        /// Each property assignment below raises its own change notification, so bound views
        /// refresh field by field.
        /// </summary>
        public void SetValues(ValidationMessage pModel)
        {
            // A null model becomes an empty info message. Type, Message and Sender then always have
            // a source.
            if (pModel == null)
            {
                pModel = new ValidationMessage(string.Empty, null, ValidationMessageClass.Info);
            }

            this.Model = pModel;
            this.Type = this.Model.ValidationClass;
            this.Message = this.Model.Message;
            this.Sender = this.Model.Sender;
            // Details are shown through their ToString; missing details show the fixed text "no
            // details".
            if (this.Model.Details != null)
            {
                this.ValueMessageAsString = this.Model.Details.ToString();
            }
            else
            {
                this.ValueMessageAsString = "no details";
            }
        }

        /// <summary>
        /// Returns the held model, creating the same empty info message as SetValues if the Model
        /// setter cleared it.
        /// </summary>
        public ValidationMessage ToDataTransferObject()
        {
            if (this.Model == null)
            {
                this.Model = new ValidationMessage(string.Empty, null, ValidationMessageClass.Info);
            }

            return this.Model;
        }
    }
}
