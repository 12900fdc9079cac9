/*
 * Describes a single validation finding: its text, class, origin, optional details, sender and an
 * ID. The creation time is stamped from the local clock in the constructor.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;
using System;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.General.Validation.Messages
{
    public class ValidationMessage
    {

        public ValidationMessage(String pMessage, DataOriginInfo pOriginInfo, ValidationMessageClass pType)
        {
            this.Message = pMessage;
            this.DataOrigin = pOriginInfo;
            this.ValidationClass = pType;
            this.Date = System.DateTime.Now;
        }

        /// <summary>
        /// Left out of data contract serialization. DataOriginAsString below gives its text form,
        /// or an empty string when no origin is set.
        /// </summary>
        [IgnoreDataMember]
        public DataOriginInfo DataOrigin { get; set; }

        public String DataOriginAsString
        {
            get
            {
                if(this.DataOrigin != null)
                {
                    return this.DataOrigin.ToString();
                }
                return "";
            }
        }

        public ValidationDetails Details { get; set; }

        public String Sender { get; set; }

        public DateTime Date { get; set; }

        public int MessageID { get; set; }

        public ValidationMessageClass ValidationClass { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Prints the class, a colon and the text, followed by " Details: " and the details' own
        /// text when details are present.
        /// </summary>
        public override String ToString()
        {
            string ret = ValidationClass.ToString() + ": " + this.Message;
            if (this.Details != null)
            {
                ret = ret + " Details: " + this.Details?.ToString();
            }
            return ret;
        }

    }
}
