using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Common;
using Main.MainForm;
using Xunit;

namespace Main.Tests
{
    /// <summary>
    /// One data folder for the run, and a display: an Xvfb of its own when none is set. Message boxes
    /// are recorded instead of shown.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly List<string> Messages = new List<string>();
        private Process xvfb;

        public AppFixture()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1280x800x24") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                xvfb.ErrorDataReceived += (o, e) => TraceLog.Log("XVFB ERR " + e.Data); xvfb.BeginErrorReadLine(); xvfb.EnableRaisingEvents = true; xvfb.Exited += (o, e) => TraceLog.Log("XVFB EXIT " + xvfb.ExitCode);
                string n = xvfb.StandardOutput.ReadLine();
                Thread.Sleep(500);
                TraceLog.Log("XVFB n=[" + n + "] exited=" + xvfb.HasExited + " pid=" + xvfb.Id);
                Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
            }
            SQLiteDatabase.DataFolder = Path.Combine(Path.GetTempPath(), "main-tests-" + Guid.NewGuid().ToString("N"));
            MainFormV.MessageBoxShow = (text, caption, buttons, icon) =>
            {
                lock (Messages) Messages.Add(text); TraceLog.Log("MSG " + text.Trim());
                return buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK;
            };
            ThemeInfo.Load();
            AcceptServer.getObject().ConnectedEcr += e => TraceLog.Log("EVENT connected " + e.GetHashCode());
            AcceptServer.getObject().DisConnectedEcr += e => TraceLog.Log("EVENT disconnected " + e.GetHashCode());
        }

        public void Dispose()
        {
            try { Directory.Delete(SQLiteDatabase.DataFolder, true); } catch (IOException) { }
            if (xvfb == null || xvfb.HasExited) return;
            Process.Start("kill", xvfb.Id.ToString()).WaitForExit();
            xvfb.WaitForExit(); // until it has removed its socket, which the next run's Xvfb may reuse
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
