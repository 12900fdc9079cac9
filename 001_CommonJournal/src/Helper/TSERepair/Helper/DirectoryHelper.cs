/*
 * Builds the folder paths used by TSE repair. The root sits under the roaming application data
 * folder, with one subfolder per TSE serial that holds numbered Backup folders and a CleanJournal
 * folder. Two network folders are read from appSettings, each with a built-in fallback. Paths are
 * joined with backslashes, so they assume Windows, and numbered folders are found by parsing each
 * subfolder name as an integer.
 */
using System;
using System.Configuration;
using System.IO;

namespace Common_Journal.Helper.TSERepair.Helper
{
    public static class DirectoryHelper
    {
        public static string GetAppdataDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MDTSErecovery";
        }

        /// <summary>
        /// Spaces and newlines are stripped from the serial, so "AB CD" followed by a newline and
        /// "ABCD" share a folder. A null or empty serial throws.
        /// </summary>
        public static string GetAppdataDir_TSE(string pTSESerial)
        {
            if (string.IsNullOrEmpty(pTSESerial))
            {
                throw new ArgumentNullException();
            }
            return GetAppdataDir() + "\\" + pTSESerial.Replace(" ", "").Replace("\n", "");
            
        }

        /// <summary>
        /// Creates and returns the lowest unused number, starting at 0 and filling gaps. With
        /// Backup\0 and Backup\2 present, it creates Backup\1.
        /// </summary>
        public static string GetAppdataDir_Backup(string pTSESerial)
        {
            if (string.IsNullOrEmpty(pTSESerial))
            {
                throw new ArgumentNullException();
            }
            string tAppData_Serial = GetAppdataDir_TSE(pTSESerial);
            tAppData_Serial += "\\Backup";
            int i = 0;
            while (true)
            {

                string tPath = tAppData_Serial + "\\" + i.ToString();
                if (!Directory.Exists(tPath))
                {
                    Directory.CreateDirectory(tPath);
                    return tPath;
                }
                i++;
            }
        }

        /// <summary>
        /// Picks the highest numbered folder under Backup; with only "0" present that folder is
        /// returned, and with no folders the result is an empty string. A folder name that is not
        /// an integer makes int.Parse throw, and a missing Backup folder makes GetDirectories
        /// throw.
        /// </summary>
        public static string GetLatestBackupDir(string pTSESerial)
        {
            if (string.IsNullOrEmpty(pTSESerial))
            {
                throw new ArgumentNullException();
            }
            
            string[] tAllDir = Directory.GetDirectories(GetAppdataDir_TSE(pTSESerial) + "\\Backup");
            int tMax = -1;
            string tResult = "";
            foreach (string tDirPath in tAllDir)
            {
                string[] tSplit = tDirPath.Split('\\');
                // The last backslash-separated part is taken as the folder number, so ...\Backup\3
                // parses to 3.
                int tNum = int.Parse(tSplit[tSplit.Length - 1]);
                if (tNum > tMax)
                {
                    tMax = tNum;
                    tResult = tDirPath;
                }
            }

            return tResult;
        }

        /// <summary>
        /// Has no check of its own; an empty serial is rejected by GetAppdataDir_TSE.
        /// </summary>
        public static string GetAppdataDir_TSE_CleanJournal(string pSerial)
        {
            string tAppData = GetAppdataDir_TSE(pSerial);
            tAppData += "\\CleanJournal";
            return tAppData;
        }

        
        /// <summary>
        /// Falls back to a fixed network path when the NetworkArchiveDirectory key is absent.
        /// </summary>
        public static string GetNetworkArchiveDir()
        {
            return ConfigurationManager.AppSettings["NetworkArchiveDirectory"] ?? "\\\\fileserver.example\\daten\\info\\5__Software\\vendor-software\\1_testdaten\\AutoRepair";
        }

        public static string GetNetworkLicenseDirectory()
        {
            return ConfigurationManager.AppSettings["NetworkLicenseDirectory"] ?? "\\\\fileserver.example\\daten\\info\\11__TSE-License-Files";
        }

        /// <summary>
        /// Returns one past the highest numeric subfolder without creating it, so numbering starts
        /// at 1, unlike the Backup folders. A missing or empty pDir gives pDir\1, and subfolders 1
        /// and 3 give pDir\4. A subfolder name that is not an integer makes int.Parse throw.
        /// </summary>
        public static string GetNewNumberAsSubDir(string pDir)
        {
            int tMax = 0;
            if (Directory.Exists(pDir))
            {
                string[] tAllDirs = System.IO.Directory.GetDirectories(pDir);
                foreach (string tDir in tAllDirs)
                {
                    string[] tSplit = tDir.Split('\\');
                    int tNum = int.Parse(tSplit[tSplit.Length - 1]);
                    if (tNum > tMax)
                    {
                        tMax = tNum;
                    }
                }
            }
            tMax++;
            return pDir + "\\" + tMax.ToString();

        }
    }
}
