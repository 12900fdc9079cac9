/*
 * Prepares what every test in the "app" collection shares: an X display, a per-run data folder and
 * a hook that records message-box texts. The folder and any Xvfb it started are removed when the
 * collection ends.
 */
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
        /// <summary>
        /// Static so tests can read the recorded texts. Entries from earlier tests stay in the
        /// list, so tests look only at Last() or at entries added after a saved count.
        /// </summary>
        public static readonly List<string> Messages = new List<string>();
        private Process xvfb;

        public AppFixture()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                // With -displayfd 1, Xvfb writes the display number it picked to standard output,
                // and the next line reads that number.
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -noreset -screen 0 1280x800x24") { UseShellExecute = false, RedirectStandardOutput = true });
                string n = xvfb.StandardOutput.ReadLine();
                // The short pause gives the server time to come up before any window opens.
                Thread.Sleep(500);
                Environment.SetEnvironmentVariable("DISPLAY", ":" + n);
            }
            // A fresh folder for each run keeps its database apart from earlier runs.
            SQLiteDatabase.DataFolder = Path.Combine(Path.GetTempPath(), "main-tests-" + Guid.NewGuid().ToString("N"));
            MainFormV.MessageBoxShow = (text, caption, buttons, icon) =>
            {
                lock (Messages) Messages.Add(text);
                // Yes/No questions are answered No and every other box returns OK, so no dialog
                // blocks a test.
                return buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.OK;
            };
            ThemeInfo.Load();
        }

        public void Dispose()
        {
            // An IOException while deleting is ignored so the Xvfb cleanup below still runs.
            try { Directory.Delete(SQLiteDatabase.DataFolder, true); } catch (IOException) { }
            if (xvfb != null && !xvfb.HasExited) Process.Start("kill", xvfb.Id.ToString()).WaitForExit();
        }
    }

    /// <summary>
    /// Test classes marked [Collection("app")] share one AppFixture, and xUnit does not run them in
    /// parallel with each other.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
