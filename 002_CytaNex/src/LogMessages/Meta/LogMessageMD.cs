/*
 * Plain holder for the metadata of one log message: its data type, date format and date string,
 * transaction type and ID, system function, signature counter, client ID and file name.
 */
using System;
using CytaNex.Commands;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.LogMessages.General;


namespace CytaNex.LogMessages.Meta
{
    public class LogMessageMD
    {
        public CertifiedDataType Type { get; set; }
        public LogMessageTimeFormat DateFormat { get; set; }
        public TransactionType TransactionType { get; set; }
        public SystemFunction SystemFunction { get; set; }

        public String DateString { get; set; }

        

        public Int64 SigCounter { get; set; }
        public Int64 TransactionID { get; set; }
        public String ClientID { get; set; }
        public String FileName { get; set; }

        public bool IsInfoFile()
        {
            // The match is exact and case-sensitive, so "INFO.CSV" or a path ending in info.csv
            // gives false.
            return FileName == "info.csv";
        }

    }
}
