/*
 * Formats a removable drive by running format.com, passing every output line to the owner as
 * status. It answers with 'J' and line breaks when a line contains "Legen" or "umwandeln". The run
 * counts as successful when there was any output and it does not contain "Formatierung
 * fehlgeschlagen". ConsoleOutput is static, so it is shared by all instances and reset at the
 * start of each Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using Common_Journal.General.StatusReporting;

namespace Common_Journal.Helper.TSERepair.RepairChain.Filesystem.Helper
{
    public class Format : AStatusReportingComponent
    {
        private RepairTool Owner        { get; }

        public Format(RepairTool pOwner)
        {
            Owner = pOwner;
        }

        public bool Run(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter)) throw new ArgumentNullException();

            ConsoleOutput = "";

            DriveInfo di = new DriveInfo(pDriveLetter);
            // Only removable drives are formatted. Any other drive type returns false without
            // starting a process.
            if (di.DriveType!=DriveType.Removable)
            {
                return false;
            }


            Process p = CreateFormatProcess(pDriveLetter);
            p.Start();

            StreamWriter sw = p.StandardInput;
            StreamReader sr = p.StandardOutput;

            while (!sr.EndOfStream)
            {
                string line = sr.ReadLine();

                // Lines are joined without separators, so the failure phrase is searched in one
                // continuous string.
                ConsoleOutput += line;
                ReportStatus(line);

                if (string.IsNullOrEmpty(line)) continue;

                // if line contains info about unlock or about drive not ready message, press enter key manually 
                // (this might be windows caching)
                if (!line.Contains("Legen") && !line.Contains("umwandeln")) continue;
                sw.Write('J');
                sw.Write('\n');
                sw.Write('\r');
            }

            p.WaitForExit();
            return InterpreteOutput();
        }

        private void ReportStatus(string pOutput)
        {
            Owner?.ReportStatusIfNeccessary(pOutput);
        }

        private static bool InterpreteOutput()
        {
            // No output at all counts as failure.
            if (string.IsNullOrEmpty(ConsoleOutput))
            {
                return false;
            }

            if (ConsoleOutput.Contains("Formatierung fehlgeschlagen")) return false;
            return true;
        }

        private static Process CreateFormatProcess(string pDriveLetter)
        {
            if (string.IsNullOrEmpty(pDriveLetter)) throw new ArgumentNullException();

            // Backslashes become spaces and the result is lower-cased, so "E:\" is passed as "e:
            // ".
            var path = pDriveLetter.Replace("\\", " ").ToLower();

            return new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardInput = true,

                    FileName = "format.com",
                    Arguments = path
                }
            };
        }


        /// <summary>
        /// Static and shared by all instances. Run resets it and fills it, and InterpreteOutput
        /// reads it after the process exits.
        /// </summary>
        private static string ConsoleOutput = "";

    }
}
