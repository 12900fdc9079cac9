/*
 * Groups validation messages by class (error, warning, info), with one list per class that is
 * created when its first message arrives. Most add methods build the message through
 * CreateMessage, which stamps a MessageID and the list's DataSource as default origin. They then
 * hand it to AddMessage, which starts a new class bucket or appends to the existing one.
 * AValidationTest reads its counts, status and pass percentage from these buckets.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.General.Validation.Messages
{
    public class GroupedValidationMessageList : Dictionary<ValidationMessageClass, ValidationMessageList>
    {
        /// <summary>
        /// Default origin for messages created here. It also fills in a missing origin when a
        /// message is the first of its class.
        /// </summary>
        private DataOriginInfo DataSource { get; set; }

        public GroupedValidationMessageList(DataOriginInfo pDataSource = null)
        {
            this.DataSource = pDataSource;
        }

        /// <summary>
        /// Adds a warning without sender or details, using DataSource as its origin.
        /// </summary>
        public void AddWarning(string pMessage)
        {
            ValidationMessage msg = CreateMessage(ValidationMessageClass.Warning, pMessage);

            this.AddMessage(msg);
        }

        /// <summary>
        /// The message gets its own origin: the DataSource's file and the given row.
        /// </summary>
        public void AddWarning(string pMessage, int pRow)
        {
            ValidationMessage msg = this.CreateMessage(ValidationMessageClass.Warning, pMessage);

            TableOriginInfo messageorigin = new TableOriginInfo("", pRow, 0);

            // Builds a new DataOriginInfo instead of changing msg.DataOrigin, which at this point
            // is the shared DataSource object, so other messages keep their origin. Without a
            // DataSource the file is null.
            msg.DataOrigin = new DataOriginInfo { OriginalFile = msg.DataOrigin?.OriginalFile, TableReference = messageorigin };

            this.AddMessage(msg);
        }

        /// <summary>
        /// Stores the message under the Info class and gives it a MessageID.
        /// </summary>
        public void AddInfo(string pMessage)
        {
            ValidationMessage msg = this.CreateMessage(ValidationMessageClass.Info, pMessage);

            this.AddMessage(msg);
        }

        /// <summary>
        /// The only add path that checks LoggingIsActive. The message is built directly rather than
        /// through CreateMessage, so its MessageID stays 0.
        /// </summary>
        public void AddMessage(ValidationMessageClass pErrorType, DataOriginInfo pOriginFile, string pMessage)
        {
            if (this.LoggingIsActive == false)
                return;

            ValidationMessage msg = new ValidationMessage(pMessage, pOriginFile, pErrorType);

            this.AddMessage(msg);
        }

        /// <summary>
        /// Defaults to true. When false, only the overload above stops adding messages.
        /// </summary>
        protected bool LoggingIsActive = true;



        /// <summary>
        /// Throws for a null message. If no bucket exists for its class, a new one is created and a
        /// null origin on the message is replaced by DataSource. If the bucket exists, the message
        /// is appended unchanged.
        /// </summary>
        protected void AddMessage(ValidationMessage pMessage)
        {
            if (pMessage == null)
            {
                throw new ArgumentNullException("pMessage");
            }

            if (this.GetMessagesByType(pMessage.ValidationClass) == null)
            {
                this.CreateNewTypeOfMessage(pMessage);
            }
            else
            {
                this.AddMessageToType(pMessage);
            }
        }

        /// <summary>
        /// Unlike the other string overloads, a null text throws ArgumentNullException here.
        /// </summary>
        public void AddMessage(ValidationMessageClass pType, string pMessage)
        {
            if (pMessage == null)
                throw new ArgumentNullException("pMessage");

            if (this.GetMessagesByType(pType) == null)
            {
                this.CreateNewTypeOfMessage(pType, pMessage);
            }
            else
            {
                this.AddMessageToType(pType, pMessage);
            }
        }

        private void AddMessageToType(ValidationMessageClass pType, string pMessage)
        {
            ValidationMessage msg = this.CreateMessage(pType, pMessage);
            this.AddMessageToType(msg);
        }

        /// <summary>
        /// A null message is ignored silently here, while the public AddMessage throws for it.
        /// </summary>
        private void AddMessageToType(ValidationMessage pMessage)
        {
            if(pMessage == null)
            {
                return;
            }
            List<ValidationMessage> messageArray = this.GetMessagesByType(pMessage.ValidationClass);
            if (messageArray != null)
            {
                messageArray.Add(pMessage);
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the key already exists, so this is reached only after
        /// GetMessagesByType returned null for the class.
        /// </summary>
        private void CreateNewTypeOfMessage(ValidationMessage pMessage)
        {
            if(pMessage == null)
            {
                return;
            }
            if(pMessage.DataOrigin == null)
            {
                pMessage.DataOrigin = this.DataSource;
            }
            ValidationMessageList errorList = new ValidationMessageList();
            errorList.Add(pMessage);
            this.Add(pMessage.ValidationClass, errorList);
        }

        /// <summary>
        /// The given origin replaces the DataSource default, even when it is null. A null origin is
        /// put back to DataSource only if this is the first error. The warning and info variants
        /// behave alike.
        /// </summary>
        public void AddError(string pAppliedTestName, string pMessage, ValidationDetails pDetails, DataOriginInfo pDataOrigin)
        {
            ValidationMessage error = this.CreateMessage(ValidationMessageClass.Error, pMessage);
            error.Sender = pAppliedTestName;
            error.Details = pDetails;
            error.DataOrigin = pDataOrigin;

            this.AddMessage(error);
        }

        public void AddWarning(string pSender, string pMessage, ValidationDetails pDetails, DataOriginInfo pDataOrigin)
        {
            ValidationMessage warning = this.CreateMessage(ValidationMessageClass.Warning, pMessage);
            warning.Sender = pSender;
            warning.Details = pDetails;
            warning.DataOrigin = pDataOrigin;

            this.AddMessage(warning);
        }

        public void AddInfo(string pAppliedTestName, string pMessage, ValidationDetails pDetails, DataOriginInfo pCreateDataOriginFromTable)
        {
            ValidationMessage info = this.CreateMessage(ValidationMessageClass.Info, pMessage);
            info.Sender = pAppliedTestName;
            info.Details = pDetails;
            info.DataOrigin = pCreateDataOriginFromTable;

            this.AddMessage(info);
        }

        private ValidationMessage CreateMessage(ValidationMessageClass pType, string pMessage)
        {
            // MessageID is one more than the total of all three classes at creation time, so IDs
            // run across classes: after 2 errors and 1 warning, the next message gets 4.
            return new ValidationMessage(pMessage, this.DataSource, pType) { MessageID = this.GetTotalMessageCount() + 1 };
        }

        private int GetTotalMessageCount()
        {
            return this.GetCountByType(ValidationMessageClass.Error) + this.GetCountByType(ValidationMessageClass.Info) + this.GetCountByType(ValidationMessageClass.Warning);
        }

        private void CreateNewTypeOfMessage(ValidationMessageClass pType, string pMessage)
        {
            ValidationMessage msg = this.CreateMessage(pType, pMessage);

            ValidationMessageList temp = new ValidationMessageList();
            temp.Add(msg);

            this.Add(msg.ValidationClass, temp);
        }

        /// <summary>
        /// Returns 0 for a class that has no bucket yet.
        /// </summary>
        public int GetCountByType(ValidationMessageClass pType)
        {
            List<ValidationMessage> messageArray = this.GetMessagesByType(pType);
            if (messageArray != null)
            {
                return messageArray.Count;
            }
            return 0;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so adding to the result changes this
        /// dictionary. Null means the class has no bucket, which AddMessage uses to decide whether
        /// to create one.
        /// </summary>
        public List<ValidationMessage> GetMessagesByType(ValidationMessageClass pType)
        {
            List<ValidationMessage> ret = null;
            if (this.ContainsKey(pType) == true)
            {
                ret = this[pType];
            }
            return ret;
        }

        /// <summary>
        /// Flattens the buckets into one new list, grouped by class in the dictionary's enumeration
        /// order rather than by MessageID.
        /// </summary>
        public List<ValidationMessage> GetAllMessages()
        {
            List<ValidationMessage> ret = new List<ValidationMessage>();
            if (this.Values != null)
            {
                foreach (ValidationMessageList messageList in this.Values)
                {
                    if (messageList != null)
                    {
                        ret.AddRange(messageList);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Example output: "Error: 2 warninigs: 1 info: 0".
        /// </summary>
        public override String ToString()
        {
            int errorCount = this.GetCountByType(ValidationMessageClass.Error);
            int warningCount = this.GetCountByType(ValidationMessageClass.Warning);
            int infoCount = this.GetCountByType(ValidationMessageClass.Info);

            return "Error: " + errorCount + " warninigs: " + warningCount + " info: " + infoCount;
        }

    }
}
