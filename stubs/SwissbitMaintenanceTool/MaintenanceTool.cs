// Stand-in for Swissbit's TSE maintenance tool, which the TSE repair chain (001 Helper/TSERepair,
// SBMT) expects at ThirdParty\SwissbitTestTool\executeable\swissbit-tse-maintenance-tool-setup.exe
// and runs to test the TSEs. It looks for TSE drives (every ready drive, each folder given as
// argument and the folder named by the setting RemovableVolumeFolder of the calling program, read
// from the .config files of the current folder, holding TSE_INFO.DAT) and writes one report per
// TSE to "Swissbit TSE Error Reports" on the user's desktop: tse_pass_<serial>.bin when the info file says the TSE passed its self test, else
// tse_error_<name>.bin. The report holds the info file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace SwissbitMaintenanceTool
{
    public static class Program
    {
        public static int Main(string[] pArgs)
        {
            var reports = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Swissbit TSE Error Reports");
            Directory.CreateDirectory(reports);
            var volumeFolders = Directory.GetFiles(Environment.CurrentDirectory, "*.config").SelectMany(c => XDocument.Load(c).Descendants("add"))
                .Where(a => (string)a.Attribute("key") == "RemovableVolumeFolder").Select(a => (string)a.Attribute("value"));
            var roots = DriveInfo.GetDrives().Where(d => d.IsReady).Select(d => d.RootDirectory.FullName).Concat(pArgs).Concat(volumeFolders);
            foreach (var info in roots.Select(r => new FileInfo(Path.Combine(r, "TSE_INFO.DAT"))).Where(f => f.Exists))
            {
                var content = File.ReadAllBytes(info.FullName);
                var passed = content.Length == 512 && (content[28] & 0x02) != 0; // the TSE's self test passed
                var name = passed ? "tse_pass_" + BitConverter.ToString(content, 256, 32).Replace("-", "") : "tse_error_" + info.Directory.Name;
                File.WriteAllBytes(Path.Combine(reports, name + ".bin"), content);
                Console.WriteLine((passed ? "passed: " : "error: ") + info.DirectoryName);
            }
            return 0;
        }
    }
}
