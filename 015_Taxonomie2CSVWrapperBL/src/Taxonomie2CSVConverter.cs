/*
 * Converts taxonomy JSON files to CSV by running a bundled PHP script, chosen per file by the
 * taxonomy_version value inside it. For each existing input whose version maps to a script, the
 * inputs are copied into a json folder beside that script, the script's taxonomie output folder is
 * wiped, php-win.exe runs the script with the script's folder as working directory, and the
 * produced files are copied into the target folder. All helpers find their folders relative to the
 * chosen script file. The returned result lists whatever files the target folder holds after all
 * passes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Taxonomie2CSVWrapper_BL
{
    public static class Taxonomie2CSVConverter
    {
        public const bool UseAlternativeScript = false;
        /// <summary>
        /// This is a relative path, so File.Exists and FileInfo resolve it against the process's
        /// current directory.
        /// </summary>
        public const string PhpDir = "3rdParty/php-7.1.12-nts-Win32-VC14-x64/php-win.exe";
        public const string ScriptDirectory = @"script";
        /// <summary>
        /// Folder beside the chosen script that is deleted before each run and from which the
        /// converted files are collected afterwards.
        /// </summary>
        public static string OutputDirName = "taxonomie";
        
        public static Tax2CSVResult Convert(Tax2CSVParameter pPara)
        {
            if (pPara == null)
            {
                throw new ArgumentNullException(nameof(pPara));
            }

            if (pPara.Files2Convert == null || pPara.Files2Convert.Count < 1)
            {
                throw new ArgumentException("No files to convert");
            }

            if (File.Exists(PhpDir) == false)
            {
                throw new Exception(@"Php.exe not found in 3rdParty\php-7.1.12-nts-Win32-VC14-x64\php-win.exe");
            }

            FileInfo phpInfo = new FileInfo(PhpDir);
            if (phpInfo.Exists == false)
            {
                throw new FileNotFoundException("PHP.exe not found");
            }

            bool targetCleared = false;
            foreach (FileInfo fileInfo in pPara.Files2Convert)
            {
                // Missing inputs are skipped without error, and so is any input whose version maps
                // to no script.
                if (fileInfo.Exists)
                {
                    FileInfo taxoScript = GetScriptVersionByJsonFile(fileInfo);
                    if (taxoScript != null)
                    {
                        if (taxoScript.Exists == false)
                        {
                            throw new FileNotFoundException("Script not found: " + taxoScript.FullName);
                        }

                        // Each pass copies the whole input list, not only the current file, into
                        // the script's json folder.
                        CopyFiles2ScriptDir(pPara.Files2Convert, taxoScript);
                        ClearOutputDirectory(taxoScript);
                        RunScript(phpInfo, taxoScript);
                        // The target folder is cleared on the first pass only, so every pass's
                        // output is kept.
                        CopyResultFilesToTargetDir(taxoScript, pPara.TargetDirectory, !targetCleared);
                        targetCleared = true;
                    }
                }
            }
            
            Tax2CSVResult result = new Tax2CSVResult();
            // If no pass ran, the target folder was neither cleared nor created, and listing it
            // throws when it does not exist.
            result.ResultFiles = ReadResultFiles(pPara.TargetDirectory);
            result.Files2Convert = pPara.Files2Convert;
            
            return result;
        }

        /// <summary>
        /// Takes the text after the first colon on the first line containing taxonomy_version,
        /// blanks quotes and commas, and trims it; for example "taxonomy_version": "1.0", gives
        /// 1.0. Without such a line the default 0.9.0 matches no script, so null comes back, and a
        /// matching line with no colon throws IndexOutOfRangeException.
        /// </summary>
        private static FileInfo GetScriptVersionByJsonFile(FileSystemInfo fileInfo)
        {
            string[] content = File.ReadAllLines(fileInfo.FullName);
            string version = "0.9.0";
            foreach (string line in content)
            {
                if (line.Contains("taxonomy_version"))
                {
                    string[] arr = line.Split(':');
                    version =  arr[1].Replace('"', ' ').Replace(',', ' ').Trim();
                    break;
                }
            }

            return GetScriptByVersion(version);
        }

        /// <summary>
        /// Only the exact strings 1.0 and 0.9 map to a script; anything else, such as 1.0.0,
        /// returns null. The script paths are relative to the current directory.
        /// </summary>
        private static FileInfo GetScriptByVersion(string versionAsString)
        {
            if (versionAsString == "1.0")
            {
                return new FileInfo("Script/1.0/taxonomie_to_csv.php");
            }
            else if (versionAsString == "0.9")
            {
                return new FileInfo("Script/0.9_Insika/taxonomie_to_csv.php");
            }

            return null;
        }

        private static void CopyResultFilesToTargetDir(FileInfo pTaxoScript, DirectoryInfo pTargetDirectory, bool pClearTarget)
        {
            
            DirectoryInfo taxoCsvOutputDirectory =
                new DirectoryInfo(Path.Combine(pTaxoScript.DirectoryName, OutputDirName));
            List<FileInfo> resultFiles = ReadResultFiles(taxoCsvOutputDirectory);

            // The target is deleted recursively only when asked, so later passes add to it and
            // replace files with the same name.
            if (pClearTarget && pTargetDirectory.Exists)
            {
                Directory.Delete(pTargetDirectory.FullName, true);
            }

            Directory.CreateDirectory(pTargetDirectory.FullName);

            foreach (FileInfo resultFile in resultFiles)
            {
                string path = Path.Combine(pTargetDirectory.FullName, resultFile.Name);
                resultFile.CopyTo(path, true);
            }
        }

        /// <summary>
        /// Returns top-level files only; subfolders are not searched, and a missing directory makes
        /// Directory.GetFiles throw DirectoryNotFoundException.
        /// </summary>
        private static List<FileInfo> ReadResultFiles(DirectoryInfo pTaxoScript)
        {
            string taxoCsvOutputDirectory = pTaxoScript.FullName;
            List<FileInfo> resultFiles = new List<FileInfo>();
            string[] files = Directory.GetFiles(taxoCsvOutputDirectory);
            foreach (string fileName in files)
            {
                FileInfo fileInfo = new FileInfo(fileName);
                resultFiles.Add(fileInfo);
            }

            return resultFiles;
        }

        private static void ClearOutputDirectory(FileInfo pTaxoScript)
        {
            string outputDir = Path.Combine(pTaxoScript.DirectoryName, OutputDirName);
            if (Directory.Exists(outputDir))
            {
                Directory.Delete(outputDir, true);
            }
        }

        private static void RunScript(FileInfo pPHPExe, FileInfo pTaxoScript)
        {

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.FileName = pPHPExe.FullName;
            // The script path is quoted after -f so that a path containing spaces stays one
            // argument.
            process.StartInfo.Arguments = @" -f """ + pTaxoScript.FullName + @"""";
            // The working directory is the script's folder, the same folder that holds the json
            // inputs and the taxonomie output.
            process.StartInfo.WorkingDirectory = pTaxoScript.DirectoryName;

            process.Start();
            // Reading standard output to its end blocks until the process closes its output; the
            // text itself is discarded.
            process.StandardOutput.ReadToEnd();
        }

        private static void CopyFiles2ScriptDir(List<FileInfo> pFiles2Convert, FileInfo pScript)
        {
            // The trailing separator lets each target path be built by plain concatenation with
            // the file name.
            string taxoDirectory = Path.Combine(pScript.DirectoryName, "json") + Path.DirectorySeparatorChar;
            if (Directory.Exists(taxoDirectory))
            {
                Directory.Delete(taxoDirectory, true);
            }
            Directory.CreateDirectory(taxoDirectory);

            if (pFiles2Convert != null)
            {
                foreach (FileInfo info in pFiles2Convert)
                {
                    // Overwrite is off, so two inputs with the same file name make CopyTo throw an
                    // IOException.
                    info.CopyTo(taxoDirectory + info.Name);
                }
            }
        }
    }
}
