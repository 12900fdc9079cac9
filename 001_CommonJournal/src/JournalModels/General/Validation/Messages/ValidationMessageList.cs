/*
 * List of validation messages that can be printed as text, filtered by class into a new list, or
 * written to a CSV file with one row per message.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.JournalModels.General.Validation.Messages
{
    public class ValidationMessageList : List<ValidationMessage>
    {
        /// <summary>
        /// Skips null entries and ends each message with a newline. Details follow the message text
        /// directly after "Details: ", with no separator before it.
        /// </summary>
        public override String ToString()
        {
            string ret = "";
            foreach (var msg in this)
            {
                if (msg == null)
                    continue;
                ret = ret + msg.Message;
                if (msg.Details != null)
                {
                    ret = ret + "Details: " + msg.Details?.ToString();
                }

                ret += "\n";

            }
            return ret;
        }

        /// <summary>
        /// The new list holds the same message objects, so changing a message through it changes it
        /// here too. Null entries are dropped.
        /// </summary>
        public ValidationMessageList GetMessagesByType(ValidationMessageClass pType)
        {
            ValidationMessageList ret = new ValidationMessageList();
            foreach (var msg in this)
            {
                if (msg != null && msg.ValidationClass == pType)
                {
                    ret.Add(msg);
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes to pDir joined with a backslash and the name plus ".csv", replacing any existing
        /// file. Each row lists class, sender, origin, text and details, with every field followed
        /// by ", ". A message without an origin shows Unknown. Only origin and details pass through
        /// StripCSVData.
        /// </summary>
        public void WriteCSV(DirectoryInfo pDir, String pFileName)
        {
            if (pDir == null)
            {
                throw new ArgumentNullException("pDir");
            }

            String outputText = "MessageClass, Sender, DataOrigin, Message, Missmatch_from_expectedValue\r\n";
            foreach (ValidationMessage message in this)
            {
                if (message != null)
                {
                    string dataOrigin = "Unknown";
                    DataOriginInfo dataOrig = message.DataOrigin;

                    if (dataOrig != null)
                    {
                        string newline = message.DataOriginAsString;
                        dataOrigin = this.StripCSVData(newline);
                    }

                    string details = "";
                    if (message.Details != null)
                    {
                        details = this.StripCSVData(message.Details.ToString());
                    }
                    
                    outputText += message.ValidationClass.ToString() + ", ";
                    outputText += message.Sender + ", ";
                    outputText += dataOrigin + ", ";
                    outputText += message.Message + ", ";
                    outputText += this.StripCSVData(details)+", ";
                    outputText += "\r\n";
                }
            }
            File.WriteAllText(pDir.FullName + "\\" + pFileName + ".csv", outputText);

        }

        /// <summary>
        /// Turns commas into dots and each line-break character into a space: a,b followed by CR LF
        /// and c becomes "a.b  c" with two spaces. A null argument throws.
        /// </summary>
        private string StripCSVData(string pDataOriginAsString)
        {
            return pDataOriginAsString.Replace(",", ".").Replace("\n", " ").Replace("\r", " ");
        }
    }
}
