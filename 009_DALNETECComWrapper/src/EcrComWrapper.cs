/*
 * Runs an external command-line transfer program to move ECR configuration files between a local
 * folder and a device on a COM port. Download and Upload each build a space-separated argument
 * line and start the program through StartProcess. They then wait up to TimeOutMilliseconds,
 * killing the process and throwing TimeoutException if it is still running. A nonzero exit code
 * becomes a ComException via ThrowException. Three lookup tables tie file names,
 * ECRConfigurationFileType values and the numeric file numbers the program expects. Before an
 * upload, a graphical header file is shortened by one byte on disk.
 */
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using Common_Journal.Helper.Converter;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DALNETEC_ComWrapper
{
    using MiriRex.Helper;
    using DALNETEC_ComWrapper.Exception;
    using System.Diagnostics;
    using System.Reflection;
    public class EcrComWrapper

    {
        #region Properties
        private string PathToComExe { get; set; }
        private string TemporaryFolderName { get; set; }
        private string Extension { get; set; }
        private ProcessWindowStyle DisplayStatus { get; set; }
        public int TimeOutMilliseconds { get; set; }
        #endregion Properties

        #region Fields
        /// <summary>
        /// Keys are compared with the default case-sensitive string comparer. Filename2Filenumber
        /// indexes this table with FileInfo.Name, so an uploaded file must be named exactly like a
        /// key, or a KeyNotFoundException is thrown.
        /// </summary>
        private readonly Dictionary<string, ECRConfigurationFileType> mFileTypeFilenameMapping = new Dictionary<string, ECRConfigurationFileType>
        {
            { "S_MODE.ECR", ECRConfigurationFileType.SMode },
            {"CLERK.ECR", ECRConfigurationFileType.Clerk },
            { "DEPT.ECR", ECRConfigurationFileType.Department },
            { "GRP_FOOT.ECR", ECRConfigurationFileType.GraphicalFooter },
            { "GRP_HEAD.ECR", ECRConfigurationFileType.GraphicalHeader },
            { "PLU.ECR", ECRConfigurationFileType.PLU },
            { "PRG_MODE.ECR", ECRConfigurationFileType.PRGMode }
            };

        /// <summary>
        /// File numbers are the values passed to the external program. The reverse lookups scan the
        /// values linearly, and DownloadAll fetches one file per key.
        /// </summary>
        private readonly Dictionary<ECRConfigurationFileType, int> mFileTypeFileNumbermapping = new Dictionary<ECRConfigurationFileType, int>{
            {ECRConfigurationFileType.SMode , 1},
            {ECRConfigurationFileType.GraphicalHeader , 2},
            {ECRConfigurationFileType.GraphicalFooter , 3},
            {ECRConfigurationFileType.PRGMode, 4 },
            {ECRConfigurationFileType.Department, 5 },
            {ECRConfigurationFileType.PLU, 6},
            {ECRConfigurationFileType.Clerk, 7 }
        };

        /// <summary>
        /// Keys are matched against the string ConvertHelper.DecimalToHexadecimal makes from the
        /// exit code. Any code not listed is reported as "Unknown Exception".
        /// </summary>
        private readonly Dictionary<string, string> mErrorCodeMessageMapping = new Dictionary<string, string>
        {
            { "1", "It was discontinued while processing it." },
            { "201", "The parameter number is illegal."},
            { "202","The UPLOAD/DOWNLOAD parameter is illegal."},
            {"203","The RANGE1 parameter is larger than RANGE2."  },
            {"204","It is not in the folder that EcrCom.ini is the same as EcrCom.exe."},
            {"205","Specified File number doesn't exist in the setting of EcrCom.ini."},
            {"206","The value of REPORT FLAG of EcrCom.ini is illegal."},
            {"207","The Download operation was specified for the report."  },
            {"208","The Number of range parameter is illegal."},

            {"401", "The COM port cannot be opened."},
            {"402", "The writing error occurred by the communication."},

            {"801", "The specified file cannot be opened."},
            {"802", "The specified file cannot be read."},
            {"803", "he specified file cannot be made."},
            {"804", "The specified file cannot be written."},

            {"1001","The ECR side is in the state of BUSY." },

            {"1002","The error was returned from the ECR side." }

        };

        #endregion Fields
        protected static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        /// <summary>
        /// Defaults are a minimized window, the extension "ECR" and a 70000 ms (70 s) timeout. The
        /// temporary folder is later joined to a file name by plain concatenation, so it needs its
        /// trailing separator: "C:\tmp\" + "PLU.ECR".
        /// </summary>
        public EcrComWrapper(string pPathToExecutable, string pTemporaryFolderName, ProcessWindowStyle pDisplayStatus = ProcessWindowStyle.Minimized, string pExtension = "ECR", int pTimeOutInMilliseconds = 70000)
        {
            PathToComExe = pPathToExecutable;
            TemporaryFolderName = pTemporaryFolderName;
            DisplayStatus = pDisplayStatus;
            Extension = pExtension;
            TimeOutMilliseconds = pTimeOutInMilliseconds;
        }

        #endregion Constructors

        #region PublicMethods
        public FileInfo Download(int pFilenumber, int pComportNumber, int pBaudRate)
        {

          string directory = TemporaryFolderName;
            // The program writes the received file into this folder, so it must exist before the
            // process starts.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            // Mode 0 selects download and the Upload overload uses 1. The remaining flags are the
            // same in both directions.
            const int communicationMode = 0;
            const int reportFlag = 1;
            const int removeNegativeReceiptFlag = 0;
            const int dailyReport = 0;
            const int copyCount = 1;
            // Example for port 3, 9600 baud, file 6 and folder C:\tmp\: 3 9600 0 "C:\tmp\\" 6 ECR
            // 1 0 0 1. Quotes are stripped so they cannot end the quoted folder early. The
            // trailing backslash is doubled so it is not read as escaping the closing quote.
            string arguments = pComportNumber.ToString() + " " + pBaudRate.ToString() + " " + communicationMode.ToString() + " " + "\"" + EscapeTrailingBackslashes(StripQuotes(directory)) + "\"" + " " +
                pFilenumber.ToString() + " " + StripQuotes(Extension) + " " +
                reportFlag.ToString() + " " + removeNegativeReceiptFlag.ToString() + " " +
                dailyReport.ToString() + " " + copyCount.ToString();
            Process process = StartProcess(arguments);

            // WaitForExit returns false if the program is still running after the timeout. Kill
            // can throw if the process exits in the meantime, so that failure is only logged and
            // the TimeoutException is still raised.
            if (!process.WaitForExit(TimeOutMilliseconds))
            {
                try
                {
                    process.Kill();
                }
                catch (System.Exception e)
                {
                    Log.Warn(e);
                }
                throw new TimeoutException("Transfer of data timed out");
            }

            var exitCode = process.ExitCode;
            // ThrowException always throws, so the FileInfo below is built only when the exit code
            // is 0.
            if (exitCode != 0)
            {
                try
                {
                    process.Kill();
                }
                catch (System.Exception e)
                {
                    Log.Error(e);
                }
                ThrowException(exitCode);
            }

            // The returned path is derived from the file number, for example 6 → PLU → "PLU.ECR".
            // Whether the file exists is not checked.
            var filename = FileNumber2Filename(pFilenumber);
            return new FileInfo(TemporaryFolderName + filename);
        }

        /// <summary>
        /// A type missing from the file-number table causes a KeyNotFoundException before any
        /// process starts.
        /// </summary>
        public FileInfo Download(ECRConfigurationFileType pFile, int pComportNumber, int pBaudRate)
        {
            var filenumber = FileType2FileNumber(pFile);
            return Download(filenumber, pComportNumber, pBaudRate);
        }

        public List<FileInfo> DownloadAll(int pComportNumber, int pBaudRate)
        {
            var files = new List<FileInfo>();

            // One transfer per file the tool knows (the file-number table). The first failing
            // transfer aborts the loop, and files already fetched are not returned.
            foreach (var filetype in mFileTypeFileNumbermapping.Keys)
            {
                var file = Download(filetype, pComportNumber, pBaudRate);
                files.Add(file);
            }
            return files;
        }

        public void Upload(FileInfo pFile, string pDirectory, int pComportNumber, int pBaudRate)
        {
            LogoFix(pFile);
            // LogoFix has already rewritten a header file on disk at this point, even if the name
            // lookup below then fails.
            Log.Info("Trieing to upload " + pFile.FullName + " to Comport: " + pComportNumber + "(Baudrate: " + pBaudRate + ")");
            var filenumber = Filename2Filenumber(pFile.Name);
            Upload(filenumber, pDirectory, pComportNumber, pBaudRate);
        }
        #endregion PublicMethods

        #region private
        /// <summary>
        /// Builds the same argument layout as Download but with mode 1. pDirectory is the folder
        /// the program reads from, not necessarily the folder of the FileInfo passed to the public
        /// overload.
        /// </summary>
        private void Upload(int pFilenumber, string pDirectory, int pComportNumber, int pBaudRate)
        {
            const int communicationMode = 1;
            const int reportFlag = 1;
            const int removeNegativeReceiptFlag = 0;
            const int dailyReport = 0;
            const int copyCount = 1;
            var arguments = pComportNumber.ToString() + " " + pBaudRate.ToString() + " " + communicationMode.ToString() + " " + @"""" + EscapeTrailingBackslashes(StripQuotes(pDirectory)) + @"""" + " " +
                    pFilenumber.ToString() + " " + StripQuotes(Extension) + " " +
                    reportFlag.ToString() + " " + removeNegativeReceiptFlag.ToString() + " " +
                    dailyReport.ToString() + " " + copyCount.ToString();
            Log.Info("Uploading with arguments: " + arguments);
            Process process = StartProcess(arguments);
            if (!process.WaitForExit(TimeOutMilliseconds))
            {
                try
                {
                    process.Kill();
                }
                catch (System.Exception e)
                {
                    Log.Warn(e);
                }
                // The file number came from the table, so this reverse lookup finds a type.
                throw new TimeoutException(("Sending of file " + Filenumber2FileType(pFilenumber).ToString() + " timed out"));
            }
            if (process.ExitCode != 0)
            {
                ThrowException(process.ExitCode);
            }
        }
        /// <summary>
        /// An ECRBinaryFile is created for every uploaded file. It is cropped only when the full
        /// path, lowercased, contains "grp_head.ecr". The last byte is dropped and the file
        /// rewritten, so 1025 bytes become 1024, and each further upload of the same file removes
        /// one more byte.
        /// </summary>
        private void LogoFix(FileInfo pGraphicalHeaderFile)
        {
            ECRBinaryFile file = new ECRBinaryFile(pGraphicalHeaderFile);
            if (file.File.FullName.ToLower().Contains("grp_head.ecr"))
            {
                var currentLength = (int)pGraphicalHeaderFile.Length;
                currentLength--;
                file.CropToLength(currentLength);
                file.WriteFile();
            }
        }

        /// <summary>
        /// Always throws. The ComException carries the converted code so callers can inspect it,
        /// alongside the looked-up message.
        /// </summary>
        private void ThrowException(int pExitCode)
        {
            var hex = ConvertHelper.DecimalToHexadecimal(pExitCode, false);
            var message = ExitCodeToMessage(hex);
            throw new Exception.ComException("The Process ended with code: " + hex + " Message: " + message, hex);
        }

        private string ExitCodeToMessage(string pExitCodeAsHex)
        {
            if (mErrorCodeMessageMapping.ContainsKey(pExitCodeAsHex))
                return mErrorCodeMessageMapping[pExitCodeAsHex];
            return "Unknown Exception";
        }

        /// <summary>
        /// Resolves in two steps through both tables, number → type → name. An unknown number
        /// throws ArgumentException from Filenumber2FileType.
        /// </summary>
        private string FileNumber2Filename(int pFileNumber)
        {
            ECRConfigurationFileType filetype = Filenumber2FileType(pFileNumber);
            foreach (var mapping in mFileTypeFilenameMapping)
            {
                if (mapping.Value == filetype)
                {
                    return mapping.Key;
                }
            }
            throw new ArgumentException("Filename not found");
        }

        /// <summary>
        /// Linear scan because the table is keyed by type. Numbers outside 1–7 throw
        /// ArgumentException.
        /// </summary>
        private ECRConfigurationFileType Filenumber2FileType(int pFileNumber)
        {
            foreach (var map in mFileTypeFileNumbermapping)
            {
                if (map.Value == pFileNumber)
                {
                    return map.Key;
                }
            }
            throw new ArgumentException("Filenumber not found");
        }

        /// <summary>
        /// Example: "DEPT.ECR" → Department → 5.
        /// </summary>
        private int Filename2Filenumber(string pFilename)
        {
            ECRConfigurationFileType filetype = mFileTypeFilenameMapping[pFilename];
            return FileType2FileNumber(filetype);
        }

        private int FileType2FileNumber(ECRConfigurationFileType pFile)
        {
            Log.Info("Converting filetype to filenumber");
            var filenumber = mFileTypeFileNumbermapping[pFile];
            Log.Info(pFile.ToString() + " = " + filenumber);
            return filenumber;
        }

        private static string StripQuotes(string pValue)
        {
            // Null passes through unchanged.
            return pValue == null ? null : pValue.Replace("\"", string.Empty);
        }

        private static string EscapeTrailingBackslashes(string pValue)
        {
            if (pValue == null) return null;
            // Counts the run of backslashes at the end of the string and appends as many again.
            // "C:\tmp\" has one, giving "C:\tmp\\". Under Windows argument parsing, 2n backslashes
            // before a quote yield n backslashes, and the quote then closes the argument.
            int count = pValue.Length - pValue.TrimEnd('\\').Length;
            return pValue + new string('\\', count);
        }

        /// <summary>
        /// Starts the program without the shell, so PathToComExe must point to the executable
        /// itself. The started process is returned for the caller to wait on and read the exit
        /// code.
        /// </summary>
        private Process StartProcess(string pArgs)
        {
            var process = new Process();
            process.StartInfo = new ProcessStartInfo();
            process.StartInfo.Arguments = pArgs;
            process.StartInfo.FileName = PathToComExe;
            process.StartInfo.WindowStyle = DisplayStatus;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.ErrorDialog = false;
            process.StartInfo.UseShellExecute = false;
            process.Start();
            return process;
        }

        #endregion private
    }
}
