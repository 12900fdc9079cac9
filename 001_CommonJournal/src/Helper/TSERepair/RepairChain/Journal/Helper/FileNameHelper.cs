/*
 * Builds file names for rebuilt journals. It produces an EJALL_ name per serial and an ECR120 path
 * per serial and date. A missing serial gives a fixed name for unallocated data.
 */
using System;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.JournalModels.General;

namespace Common_Journal.Helper.TSERepair.RepairChain.Journal.Helper
{
    public static class FileNameHelper
    {
        /// <summary>
        /// Example: serial "123" gives "EJALL_123.dat".
        /// </summary>
        public static string CreateEJALLFileName(string pSerial)
        {
            if (string.IsNullOrEmpty(pSerial))
            {
                return "EJALL_Unallocated.dat";
            }
            return "EJALL_" + pSerial + ".dat";
        }

        /// <summary>
        /// Example: serial "123" on 5 March 2024 with prefix "A" gives
        /// \ECR120\123\IXNOVIK24\A_00000305.EJ. The path starts with a backslash and does not include
        /// pDriveLetter.
        /// </summary>
        public static string GetIXNOVIKFilename(DateTime pCurrentDate, string pSerial, string pDriveLetter, string pPrefix = "")
        {
            if (string.IsNullOrEmpty(pSerial))
            {
                return "unallocated.EJ";
            }
            // Removes "ECR120" anywhere in the serial. Example: "ECR120123" becomes "123".
            pSerial = pSerial.Replace("ECR120", "");
            string filename = @"\ECR120\" + pSerial + @"\IXNOVIK";
            // Only the last two digits of the year are kept, so 2024 gives "IXNOVIK24".
            filename += pCurrentDate.ToString("yyyy").Substring(2, 2) + @"\";
            if (!string.IsNullOrEmpty(pPrefix))
            {
                filename += pPrefix + @"_";
            }
            filename += "0000" + pCurrentDate.Month.ToString("D2") + pCurrentDate.Day.ToString("D2");
            filename += ".EJ";
            return filename;
        }
    }
}
