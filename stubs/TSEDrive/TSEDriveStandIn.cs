// Stand-in for the TSE device on a drive (a removable USB/SD TSE spoken to through files).
// It keeps a folder as the TSE drive: TSE_INFO.DAT, TSE_COMM.DAT (each command written by the
// host is answered there as the device would), TSE_TAR.001-.007 (the tar of signed log
// messages). Runs on mono under Unix: it reads and replaces the files through libc so that the
// host's FileShare.None reads never meet an open handle of this program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace TSEDrive
{
    /// <summary>
    /// Start(folder) turns the folder into a TSE drive and answers commands on a background
    /// thread until Stop(). Each start is a new device (new key, serial and credentials).
    /// </summary>
    public class TSEDriveStandIn
    {
        public const string CommFile = "TSE_COMM.DAT", InfoFile = "TSE_INFO.DAT", TarFile = "TSE_TAR.00";

        private string mRoot;
        private Thread mThread;
        private volatile bool mRunning;
        private byte[] mLastWritten;

        public TSEDevice Device { get; private set; }

        public static int Main(string[] pArgs)
        {
            var journals = new List<string[]>();
            for (var i = 1; i + 2 < pArgs.Length && pArgs[i] == "--journal"; i += 3)
            {
                journals.Add(new[] { pArgs[i + 1], pArgs[i + 2] });
            }
            if (pArgs.Length == 0 || pArgs.Length != 1 + 3 * journals.Count)
            {
                Console.Error.WriteLine("usage: TSEDrive.exe <folder> [--journal <clientID> <file>]...");
                return 1;
            }
            var standIn = new TSEDriveStandIn();
            standIn.Start(pArgs[0]);
            foreach (var journal in journals)
            {
                standIn.RecordJournal(journal[0], File.ReadAllBytes(journal[1]));
            }
            Console.WriteLine("TSE drive ready in " + standIn.mRoot + ", serial " + BitConverter.ToString(standIn.Device.Serial).Replace("-", ""));
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start(string pFolder)
        {
            mRoot = Path.GetFullPath(pFolder);
            Directory.CreateDirectory(mRoot);
            Device = new TSEDevice(Path.Combine(mRoot, TarFile + "1"));
            mLastWritten = new byte[TSEDevice.SectorSize];
            WriteAtomic(CommFile, mLastWritten);
            for (var i = 2; i <= 7; i++)
            {
                WriteAtomic(TarFile + i, new byte[0]);
            }
            WriteStore();
            mRunning = true;
            mThread = new Thread(Run) { IsBackground = true, Name = "TSEDrive" };
            mThread.Start();
        }

        public void Stop()
        {
            mRunning = false;
            mThread?.Join();
        }

        /// <summary>
        /// Records a register's journal as one finished transaction of client pClientID (process
        /// type Kassenbeleg-V1, the bytes as process data), as the register would have written it.
        /// </summary>
        public void RecordJournal(string pClientID, byte[] pJournal)
        {
            lock (Device)
            {
                Device.RecordTransaction(pClientID, "Kassenbeleg-V1", pJournal);
                WriteStore();
            }
        }

        private void Run()
        {
            var commPath = Path.Combine(mRoot, CommFile);
            while (mRunning)
            {
                try
                {
                    var content = ReadRaw(commPath);
                    // Only a full sector that differs from our own last answer is a new command.
                    if (content != null && content.Length == TSEDevice.SectorSize && !Same(content, mLastWritten))
                    {
                        lock (Device)
                        {
                            var response = Device.Execute(content);
                            WriteStore();
                            mLastWritten = response;
                            WriteAtomic(CommFile, response);
                        }
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("TSEDrive: " + e);
                }
                Thread.Sleep(2);
            }
        }

        private void WriteStore()
        {
            WriteAtomic(TarFile + "1", Device.Store.ToTar());
            WriteAtomic(InfoFile, Device.InfoFile());
        }

        private static bool Same(byte[] pA, byte[] pB)
        {
            if (pA.Length != pB.Length) { return false; }
            for (var i = 0; i < pA.Length; i++)
            {
                if (pA[i] != pB[i]) { return false; }
            }
            return true;
        }

        private void WriteAtomic(string pName, byte[] pContent)
        {
            var path = Path.Combine(mRoot, pName);
            File.WriteAllBytes(path + ".new", pContent);
            if (rename(path + ".new", path) != 0)
            {
                throw new IOException("rename failed for " + path + ": " + Marshal.GetLastWin32Error());
            }
        }

        /// <summary>
        /// The whole file, or null when it is missing.
        /// </summary>
        public static byte[] ReadRaw(string pPath)
        {
            var fd = open(pPath, 0);
            if (fd < 0) { return null; }
            try
            {
                var result = new List<byte>();
                var buffer = new byte[65536];
                long n;
                while ((n = read(fd, buffer, (IntPtr)buffer.Length).ToInt64()) > 0)
                {
                    for (var i = 0; i < n; i++) { result.Add(buffer[i]); }
                }
                return result.ToArray();
            }
            finally
            {
                close(fd);
            }
        }

        [DllImport("libc", SetLastError = true)] private static extern int open(string pPath, int pFlags);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int pFd, byte[] pBuffer, IntPtr pCount);
        [DllImport("libc")] private static extern int close(int pFd);
        [DllImport("libc", SetLastError = true)] private static extern int rename(string pOld, string pNew);
    }
}
