// Stand-in for the Windows tool chkdsk.exe, which the TSE repair chain (001 Helper/TSERepair,
// CheckDisk) runs on the TSE drive. Called as "chkdsk <drive or folder> [/F]", it reads every
// file below the folder and reports in chkdsk's German wording whether all could be read.
// It repairs nothing. The caller answers each output line with a line on the input; those
// answers are awaited (at most a few seconds) before exiting, so no answer meets a closed pipe.
using System;
using System.IO;
using System.Threading;

namespace ChkDsk
{
    public static class Program
    {
        private static int sAnswers, sLines;

        private static void Say(string pLine)
        {
            Console.WriteLine(pLine);
            sLines++;
        }

        public static int Main(string[] pArgs)
        {
            new Thread(() => { while (Console.In.ReadLine() != null) { Interlocked.Increment(ref sAnswers); } }) { IsBackground = true }.Start();
            var result = Check(pArgs.Length > 0 ? pArgs[0] : ".");
            for (var waited = 0; sAnswers < sLines && waited < 5000; waited += 20)
            {
                Thread.Sleep(20);
            }
            return result;
        }

        private static int Check(string root)
        {
            if (!Directory.Exists(root))
            {
                Say("Das Laufwerk " + root + " kann nicht geöffnet werden.");
                return 3;
            }
            Say("Die Dateien in " + root + " werden überprüft.");
            var unreadable = 0;
            foreach (var file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
            {
                try
                {
                    File.ReadAllBytes(file);
                }
                catch (Exception)
                {
                    unreadable++;
                    Say("Die Datei " + file + " kann nicht gelesen werden.");
                }
            }
            Say(unreadable == 0
                ? "Das Dateisystem wurde überprüft. Es wurden keine Probleme festgestellt."
                : "Es wurden Probleme festgestellt: " + unreadable + " Datei(en) nicht lesbar.");
            return unreadable == 0 ? 0 : 1;
        }
    }
}
