/*
 * Reads log metadata from a file name made of underscore-separated parts: a time format, date
 * text, a "Sig-" counter and a log type, followed by type-specific parts. Transaction logs add a
 * "No-" transaction number, a transaction type and a "Client-" id; system logs add a
 * system-function name; audit logs add nothing. Unknown type, function or transaction names throw
 * NotImplementedException. Too few parts or non-numeric counters throw from the array indexer or
 * long.Parse.
 */
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.LogMessages.Meta;
using System;

namespace CytaNex.LogMessages.Helper
{
    public static class LogMessageFilenameHelper
    {
        public static LogMessageMD ParseFileName(string pFilename)
        {
            if (string.IsNullOrEmpty(pFilename))
            {
                return null;
            }

            LogMessageMD lResult = new LogMessageMD { FileName = pFilename };
            int lIteration = 0;
            // Example: "Unixt_123456_Sig-42_Log-Tra_No-7_Start_Client-A1.log" gives UnixTimeStamp,
            // DateString "123456", SigCounter 42, LogTra, TransactionID 7, TransactionStart and
            // ClientID "A1".
            string[] lParts = pFilename.Split(new char[] { '_' });
            // The extension is removed from whichever part comes last, so it stays out of the
            // counter, function or client value.
            lParts[lParts.Length - 1] = lParts[lParts.Length - 1].Replace(".log", "");

            // time in unit
            string lStartTimeFormat = lParts[lIteration++];
            lResult.DateFormat = ParseDateFormat(lStartTimeFormat);

            string lDatetime = lParts[lIteration++];
            // Kept as text; no date is parsed from it here.
            lResult.DateString = lDatetime;

            string lCounter = lParts[lIteration++].Replace("Sig-", "");
            lResult.SigCounter = long.Parse(lCounter);

            string lType = lParts[lIteration++];
            lResult.Type = ParseType(lType);

            if (lResult.Type == CertifiedDataType.LogTra)
            {
                string lTransactionID = lParts[lIteration++].Replace("No-","");
                lResult.TransactionID = long.Parse(lTransactionID);

                string lTransactionType = lParts[lIteration++];

                lResult.SystemFunction = SystemFunction.None;
                lResult.TransactionType = ParseTransactionType(lTransactionType);

                // Only this one part is taken, so any parts after it are ignored.
                string lClient = lParts[lIteration++].Replace("Client-", "");
                lResult.ClientID = lClient;
            }
            else if (lResult.Type == CertifiedDataType.LogSys)
            {
                string lSysFunction = lParts[lIteration++];
                lResult.SystemFunction = SysFunctionStringToType(lSysFunction);
            }
            else if (lResult.Type == CertifiedDataType.LogAud)
            {
                lResult.SystemFunction = SystemFunction.None;
            }

            return lResult;
        }

        private static SystemFunction SysFunctionStringToType(string pAsString)
        {
            // Matching is exact and case-sensitive, and the text "LogOut" maps to LogoutUser.
            if (pAsString == "AuthenticateUser")
            {
                return SystemFunction.AuthenticateUser;
            }
            if (pAsString == "Initialize")
            {
                return SystemFunction.Initialize;
            }
            if (pAsString == "UpdateTime")
            {
                return SystemFunction.UpdateTime;
            }
            if (pAsString == "LogOut")
            {
                return SystemFunction.LogoutUser;
            }
            if (pAsString == "UnblockUser")
            {
                return SystemFunction.UnblockUser;
            }
            if (pAsString == "DisableSecureElement")
            {
                return SystemFunction.DisableSecureElement;
            }

            throw new NotImplementedException();
        }

        private static TransactionType ParseTransactionType(string pType)
        {
            if (pType == "Start")
            {
                return TransactionType.TransactionStart;
            }
            if (pType == "Update")
            {
                return TransactionType.TransactionUpdate;
            }
            if (pType == "Finish")
            {
                return TransactionType.TransactionFinish;
            }

            throw new NotImplementedException();
        }

        private static CertifiedDataType ParseType(string pLogType)
        {
            if (pLogType == "Log-Sys")
            {
                return CertifiedDataType.LogSys;
            }

            if (pLogType == "Log-Tra")
            {
                return CertifiedDataType.LogTra;
            }

            if (pLogType == "Log-Aud")
            {
                return CertifiedDataType.LogAud;
            }

            throw new NotImplementedException();
        }

        private static LogMessageTimeFormat ParseDateFormat(string pDateFormat)
        {
            if (string.IsNullOrEmpty(pDateFormat))
            {
                return LogMessageTimeFormat.Unknown;
            }

            // This is the only comparison that ignores case, so "UNIXT" also matches; any other
            // text gives Unknown rather than throwing.
            if (pDateFormat.ToLower() == "unixt")
            {
                return LogMessageTimeFormat.UnixTimeStamp;
            }

            return LogMessageTimeFormat.Unknown;
        }
    }
}
