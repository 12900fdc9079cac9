/*
 * Runs an external program, waits until it is done, then lets a subclass collect the outcome in
 * ToolCompletedActions. The constructor rejects a path that does not exist. RunSync builds the
 * process from the path and arguments, starts it and polls until it is finished. Without a
 * monitored name that means the started process has exited. With one, the started process is
 * ignored and the wait lasts while any running process name contains the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Common_Journal.General.ExternalTool
{
    public abstract class AExternalTool
    {
        protected abstract object ToolCompletedActions();

        protected AExternalTool(string pExecuteable, string pMonitoredProcessName = null)
        {
            Executeable = new FileInfo(pExecuteable);

            if (!Executeable.Exists)
            {
                throw new ArgumentException();
            }

            MonitoredProcessName = pMonitoredProcessName;
        }

        private FileInfo Executeable { get; set; }
        protected Process Process { get; set; }
        private string MonitoredProcessName { get; set; }

        public object RunSync(List<string> pPara = null)
        {
            Process = CreateProcess(pPara);

            Process.Start();
            WaitToolForExit();

            return ToolCompletedActions();
        }

        /// <param name="pTimeOutInSeconds">Default = 0 Wait unlimited, otherwise timeout after x seconds</param>
        private void WaitToolForExit(int pTimeOutInSeconds = 0)
        {
            var startedAt = DateTime.Now;

            do
            {
                // Sleeps before the first check, so every run waits at least five seconds even if
                // the tool exits at once.
                Thread.Sleep(5000);

                // RunSync uses the default of zero, so it waits without limit.
                if (pTimeOutInSeconds != 0)
                {
                    if ((DateTime.Now - startedAt).TotalSeconds > pTimeOutInSeconds)
                    {
                        break;
                    }
                }
            }
            while (MonitoredProcessActive());
        }

        private bool MonitoredProcessActive()
        {
            if (MonitoredProcessName == null)
            {
                return !Process.HasExited;
            }
            // Any process whose name contains the text counts, so an unrelated process with a
            // matching name also keeps the wait going.
            foreach (var process in Process.GetProcesses())
            {
                try
                {
                    if (process.ProcessName.Contains(MonitoredProcessName))
                    {
                        return true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // The process ended while the list was scanned: it is no longer there.
                }
            }
            return false;
        }

        protected Process CreateProcess(List<string> pPara)
        {
            string executeable = Executeable.FullName;
            string parameter = "";
            if (pPara != null)
            {
                foreach (string toolParameter in pPara)
                {
                    // Arguments are joined with single spaces and no quoting, so an argument
                    // containing a space reaches the tool as two; ["-a", "x y"] gives " -a x y".
                    parameter += " " + toolParameter;
                }
            }

            var toolProcess = new Process
            {
                StartInfo =
                {
                    UseShellExecute = false,
                    Verb = "runas",
                    FileName = executeable,
                    Arguments = parameter
                }
            };

            return toolProcess;
        }
    }
}
