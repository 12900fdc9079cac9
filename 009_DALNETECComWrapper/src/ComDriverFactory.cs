using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;
using Common_Journal.Helper.Converter;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;

// ReSharper disable once CheckNamespace
namespace DALNETEC_ComWrapper
{
    /// <summary>
    ///     Singleton helper class to provide functions to transfer data to ECR and vice versa.
    /// </summary>
    public class ComDriverFactory
    {
        /// <summary>
        /// Zero means no port was set, so the Port getter probes for one on every read until a port
        /// is stored.
        /// </summary>
        private int mPort;

        private int mBaudRate;

        private int mTimeOut;


        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static string _downloadFolder = Environment.GetFolderPath(
                                                    Environment.SpecialFolder
                                                        .ApplicationData) +
                                                "\\DALNETEC\\TemporaryFiles\\PRGMODE\\";

        private static ComDriverFactory mInstance;

        /// <summary>
        ///     Wrapper instance.
        /// </summary>
        private EcrComWrapper Wrapper { get; set; }

        /// <summary>
        ///     Comport to communicate with ECR.
        /// </summary>
        public int Port
        {
            get
            {
                // Reading Port with no port set scans all serial ports, and each probe calls
                // SetComport, which stores the probed port number.
                if (mPort == 0) return FindActualComPort();

                return mPort;
            }
            set => mPort = value;
        }

        /// <summary>
        /// Tries the ports in ascending number order and returns the first one where a Startup
        /// download succeeds; throws if none answers.
        /// </summary>
        public int FindActualComPort()
        {
            string[] tPorts = SerialPort.GetPortNames();
            List<int> tOccupiedPorts = new List<int>();
            foreach (string tPort in tPorts)
            {
                Log.Info("Found following port " + tPort);
                // Letters are stripped so that "COM3" becomes 3 before the numbers are sorted.
                var tIntPort = (int)ConvertHelper.StringToDecimal(Regex.Replace(tPort, "[A-Za-z]", ""));
                tOccupiedPorts.Add(tIntPort);
            }

            // Sorting numerically puts COM2 before COM10, which a string sort would not.
            tOccupiedPorts.Sort();

            foreach (var port in tOccupiedPorts)
                if (Instance.CheckComport(port))
                {
                    return port;
                }

            throw new System.Exception("No ComPort device with ECR found", null);
        }

        /// <summary>
        ///     Baudrate to communikcate with ECR.
        /// </summary>
        private int BaudRate
        {
            get
            {
                // Zero means unset and falls back to 19200 bits per second, the same rate the port
                // probe uses.
                if (mBaudRate == 0) return 19200;

                return mBaudRate;
            }
            set => mBaudRate = value;
        }

        /// <summary>
        ///     Timeout in milliseconds.
        /// </summary>
        private int TimeOut
        {
            get
            {
                // Zero means unset and falls back to 700000 ms, about 11.7 minutes, for full
                // transfers.
                if (mTimeOut == 0) return 700000;

                return mTimeOut;
            }
            set => mTimeOut = value;
        }

        /// <summary>
        ///     Download the given file of the ECR.
        /// </summary>
        /// <param name="pFile">File to download.</param>
        /// <returns>File which was downloaded.</returns>
        public FileInfo Download(ECRConfigurationFileType pFile)
        {
            // The temporary folder is emptied before each download, so files from an earlier
            // download are gone afterwards.
            DirectoryHelper.FlushTemporaryDirectory();
            return Wrapper.Download(pFile, Port, BaudRate);
        }

        /// <summary>
        ///     Uploads the given List of files to corresponding filepaths on the ECR.
        /// </summary>
        /// <param name="pFiles">Files to upload.</param>
        public void Upload(List<FileInfo> pFiles)
        {
            Log.Info("Trying to upload ECR-Files");
            foreach (FileInfo tFile in pFiles)
                try
                {
                    Upload(tFile);
                    // Waits 1.2 s between files so the register is ready before the next upload
                    // starts.
                    Thread.Sleep(1200);
                }
                catch (System.Exception tExc)
                {
                    Log.Error("Error while uploading data to ecr: " + tExc.Message);
                    // The first failing file stops the batch; files after it are not uploaded.
                    throw;
                }
        }

        public List<FileInfo> DownloadAllFiles()
        {
            // Clears the temporary folder before the register files are written again.
            DirectoryHelper.FlushTemporaryDirectory();
            return Wrapper.DownloadAll(Port, BaudRate);
        }

        /// <summary>
        ///     Upload the given list of ECR {@link BinaryConfigurationFile} to the Ecr
        /// </summary>
        /// <param name="pFileList">File to upload.</param>
        public void Upload(List<ECRBinaryConfigurationFile> pFileList)
        {
            Log.Info("trying to convert files");
            List<FileInfo> tFiles = new List<FileInfo>();
            try
            {
                // A null entry throws here, so nothing gets uploaded.
                foreach (ECRBinaryConfigurationFile tFile in pFileList) tFiles.Add(tFile.File);
            }
            catch (System.Exception exc)
            {
                Log.Error(exc);
                throw;
            }

            Upload(tFiles);
        }

        /// <summary>
        ///     Upload the given File to the Ecr
        /// </summary>
        /// <param name="pFile">File to upload.</param>
        public void Upload(FileInfo pFile)
        {
            DirectoryInfo tTmpDirectory = pFile.Directory;
            if (tTmpDirectory == null) throw new ArgumentException("Directory cannot be null");

            Wrapper.Upload(pFile, tTmpDirectory.FullName + Path.DirectorySeparatorChar, Port, BaudRate);
        }

        /// <summary>
        ///     Sets the comport for Com communication to the ECR
        /// </summary>
        /// <param name="pPort">Port number</param>
        /// <param name="pBaudrate">Used Baudrate in bits per second</param>
        public void SetComport(int pPort, int pBaudrate = 0)
        {
            Log.Info("setting comport to :" + pPort + " at rate: " + pBaudrate);
            Port = pPort;
            BaudRate = pBaudrate;
            // The wrapper is rebuilt so that it picks up the new settings.
            Init();
        }

        /// <summary>
        ///     Init singelton EcrComWrapper
        /// </summary>
        private void Init()
        {
            Wrapper = new EcrComWrapper(Path.Combine("Executeables", "1880", "EcrCom.exe"), _downloadFolder,
                ProcessWindowStyle.Minimized, "ECR", TimeOut);
        }

        /// <summary>
        ///     ComDriverFactory Constructor.
        /// </summary>
        private ComDriverFactory()
        {
            // Replaces the default folder set at static initialisation, so the wrapper built here
            // uses the configured temporary directory, which each download empties first.
            _downloadFolder = AppConfigHelper.ReadDirectory(DirectoryType.TemporaryData) + Path.DirectorySeparatorChar;

            Init();
        }

        /// <summary>
        ///     Singleton instance.
        /// </summary>
        public static ComDriverFactory Instance => mInstance ?? (mInstance = new ComDriverFactory());

        /// <summary>
        ///     Set ECR timeout to given milliseconds.
        /// </summary>
        /// <param name="pTimeOutMilliseconds">Timeout in milliseconds.</param>
        private void SetTimeOut(int pTimeOutMilliseconds)
        {
            TimeOut = pTimeOutMilliseconds;
            // The wrapper is rebuilt so that the new timeout takes effect.
            Init();
        }

        /// <summary>
        ///     Checks if a communication with a comport is possible
        /// </summary>
        /// <returns>True if communication is possible, false if not</returns>
        public bool CheckComport(int pPort)
        {
            // Set ComPort to connect ECR on
            SetComport(pPort, 19200);
            // The current timeout is kept so that the short 5 s probe timeout can be undone
            // afterwards.
            int time = TimeOut;
            SetTimeOut(5000);
            try
            {
                Download(ECRConfigurationFileType.Startup);
            }
            catch (System.Exception e)
            {
                Log.Info("Communication via port " + pPort + " was NOT successfull", e);
                // Short pause after a failed probe before the next port is tried.
                Thread.Sleep(500);
                return false;
            }
            finally
            {
                // Restores the earlier timeout whether the probe worked or failed, but the probed
                // port and the 19200 rate stay set.
                SetTimeOut(time);
            }

            Log.Info("Communication via port " + pPort + " was successfull");
            return true;
        }
    }
}
