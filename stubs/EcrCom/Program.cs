// Stand-in for EcrCom.exe, the outside tool that moves .ECR configuration files between the PC and a
// cash register over a COM port. Neither the tool nor a register is here: this program takes the same
// arguments (<port> <baud> <0=download|1=upload> "<folder>" <fileNo> <ext> <report> <neg> <daily> <copies>)
// and copies the named file between the folder COM<port> under REGISTER (EcrCom.ini beside this exe),
// which stands for the register's memory, and the given folder. Exit codes are those of the tool
// (0 OK, hex 201.. 804 as decimal numbers; on Linux only the low byte reaches the caller).
using System;
using System.Collections.Generic;
using System.IO;

namespace EcrCom
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EcrCom.ini");
            if (!File.Exists(ini)) return 0x204;
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(ini))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && !line.TrimStart().StartsWith(";"))
                    settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }

            args = JoinQuotedFolder(args);
            if (args.Length < 10) return 0x201;
            if (args[2] != "0" && args[2] != "1") return 0x202;
            string name;
            if (!settings.TryGetValue("FILE" + args[4], out name)) return 0x205;
            if (args[6] != "0" && args[6] != "1") return 0x206;

            string register = Path.Combine(Path.GetDirectoryName(ini), settings["REGISTER"]);
            string port = Path.Combine(register, "COM" + args[0]);
            if (!Directory.Exists(port)) return 0x401;

            string fileName = name + "." + args[5];
            string folder = args[3].Replace('\\', Path.DirectorySeparatorChar);
            bool upload = args[2] == "1";
            string source = Path.Combine(upload ? folder : port, fileName);
            string target = Path.Combine(upload ? port : folder, fileName);
            byte[] content;
            try { content = File.ReadAllBytes(source); }
            catch (FileNotFoundException) { return 0x801; }
            catch (DirectoryNotFoundException) { return 0x801; }
            catch (IOException) { return 0x802; }
            try { File.WriteAllBytes(target, content); }
            catch (DirectoryNotFoundException) { return 0x803; }
            catch (IOException) { return 0x804; }
            catch (UnauthorizedAccessException) { return 0x804; }
            Console.WriteLine((upload ? "Uploaded " : "Downloaded ") + fileName + " (" + content.Length + " bytes)");
            return 0;
        }

        /// <summary>
        /// The caller writes the folder as "dir\" : the backslash before the closing quote escapes it, so the
        /// folder and the arguments after it can arrive as one. They are split again at that quote.
        /// </summary>
        private static string[] JoinQuotedFolder(string[] args)
        {
            if (args.Length < 4 || args[3].IndexOf('"') < 0) return args;
            var list = new List<string>(args);
            string[] rest = args[3].Split('"');
            list[3] = rest[0];
            list.InsertRange(4, rest[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            return list.ToArray();
        }
    }
}
