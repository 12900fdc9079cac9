using System;
using System.IO;
using Xunit;

// The tests share the process-wide current folder and the program's singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DALNETEC.Tests
{
    /// <summary>
    /// One working folder per test run: the relative folders of App.config (DALNETEC3\...), the tool
    /// path Executeables/1880/EcrCom.exe and the journal models' metadata (JournalModels/...) are found
    /// from it, as they are from the program's start folder.
    /// </summary>
    internal static class TestEnvironment
    {
        private static readonly object Lock = new object();
        private static string mRoot;

        public static string Root
        {
            get
            {
                lock (Lock)
                {
                    if (mRoot != null) return mRoot;
                    string bin = AppDomain.CurrentDomain.BaseDirectory;
                    mRoot = Path.Combine(Path.GetTempPath(), "DALNETEC.Tests." + Guid.NewGuid().ToString("N").Substring(0, 8));
                    string tool = Path.Combine(mRoot, "Executeables", "1880");
                    Directory.CreateDirectory(tool);
                    foreach (string name in new[] { "EcrCom.exe", "EcrCom.ini" })
                        File.Copy(Path.Combine(bin, name), Path.Combine(tool, name));
                    string models = Path.Combine(bin, "JournalModels");
                    foreach (string file in Directory.GetFiles(models, "*", SearchOption.AllDirectories))
                    {
                        string target = Path.Combine(mRoot, "JournalModels", file.Substring(models.Length + 1));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        File.Copy(file, target);
                    }
                    Environment.CurrentDirectory = mRoot;
                    return mRoot;
                }
            }
        }

        /// <summary>The folder that stands for the register's memory on the given COM port.</summary>
        public static string Register(int pPort)
        {
            string dir = Path.Combine(Root, "Executeables", "1880", "Register", "COM" + pPort);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
