/*
 * Log is a list of log entries held in memory, and WriteLogEntryToFile appends one entry's text to
 * a Log.txt file in the app data directory of the TSE with the given serial, creating the
 * directory and the file first if needed. LogEntry turns itself into text. InfoHeader entries are
 * framed by separator lines and their message is spaced out and upper-cased. Every other entry
 * type ends with a newline.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common_Journal.Helper.TSERepair.Helper;

namespace Common_Journal.Helper.TSERepair.Log
{

    public class Log : List<LogEntry>
    {

        public void WriteLogEntryToFile(string pTSESerial, LogEntry pEntry)
        {
            // An empty or null serial writes nothing and raises no error.
            if (string.IsNullOrEmpty(pTSESerial)) return;

            string directory = DirectoryHelper.GetAppdataDir_TSE(pTSESerial);
            // The directory helper returning an empty path is treated as a hard error.
            if (string.IsNullOrEmpty(directory)) throw new Exception("could not get local directory");

            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            string logFilePath = directory + "\\Log.txt";
            if (!File.Exists(logFilePath))
            {
                // Dispose releases the handle from File.Create at once, so AppendText can open the
                // same file right after.
                File.Create(logFilePath).Dispose();
            }
            using (var sw = File.AppendText(logFilePath))
            {
                // WriteLine writes pEntry.ToString(), which already ends in "\n" or a separator,
                // so each entry is followed by one more line break.
                sw.WriteLine(pEntry);
            }

        }
    }
    public class LogEntry
    {
        public LogEntry(string pMessage, DateTime pNow, LogEntryType pEntryType)
        {
            Message = pMessage;
            Date = pNow;
            EntryType = pEntryType;
        }

        public string Message{get;set;}
        public DateTime Date { get; set;}
        public LogEntryType EntryType {get;set;}


        public override string ToString()
        {

            string logString = "";

            logString += "Time: " + Date;
            logString += " " + ( EntryType);

            // Example: an InfoHeader with message "start" becomes "Time: <date> InfoHeader", a
            // separator, " S T A R T ", and a second separator.
            if (EntryType == LogEntryType.InfoHeader) logString += CreateSeparator();



            if (EntryType == LogEntryType.InfoHeader) logString += " " + ( CreateWhiteSpaces(Message));
            else logString += " " + ( Message);


            if (EntryType == LogEntryType.InfoHeader) logString += CreateSeparator();
            else logString += "\n";


            return logString;

        }

        private string CreateSeparator()
        {
            return "\n=================================== \n";
        }

        /// <summary>
        /// Puts a space after every character and upper-cases the result. "ab" becomes "A B ", and
        /// a null or empty message gives "".
        /// </summary>
        private string CreateWhiteSpaces(string pMessage)
        {
            string tempString = "";

            if (!string.IsNullOrEmpty(pMessage))
            {
                string tempMessage = pMessage;
                for (int i = 0; i < tempMessage.Length; i++)
                {
                    char c = tempMessage[i];
                    tempString += c;
                    tempString += " ";
                }
            }


            return tempString.ToUpper();
        }
        
    }

}
