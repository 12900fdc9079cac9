/*
 * Reads and writes single key values in an INI-style settings file. Each call loads the whole
 * file, and each change rewrites it whole. ReadLines first creates the file from Defaults when it
 * is missing. Find locates a key inside a section, matching section and key case-insensitively,
 * and reports where a new key would go.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Main.Initialization
{
    /// <summary>
    /// The settings file (eSpresso.ini in the tool's folder), with sections FORM, VERSION_INFO and ECR.
    /// It is written with its defaults when absent.
    /// </summary>
    public static class InitIni
    {
        public static string IniPath { get { return Path.Combine(Common.SQLiteDatabase.DataFolder, "eSpresso.ini"); } }

        private const string Defaults =
            "[FORM]\nLANGUAGE=GERMAN\nFONTNAME=Calibri\nFONTSIZE=9\nFONTCOLOR_R=0\nFONTCOLOR_G=0\nFONTCOLOR_B=0\n" +
            "BACKCOLOR_R=235\nBACKCOLOR_G=235\nBACKCOLOR_B=235\nVIEWSTYLE=NONE\n" +
            "[VERSION_INFO]\nWEBSITE=\n" +
            "[ECR]\nIP=\nPASSWORD=0000\n";

        private static List<string> ReadLines()
        {
            if (!File.Exists(IniPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(IniPath));
                File.WriteAllText(IniPath, Defaults, Encoding.UTF8);
            }
            return new List<string>(File.ReadAllLines(IniPath, Encoding.UTF8));
        }

        /// <summary>Finds the line of a key in a section: returns its index, or -1 and the index after the section's last line.</summary>
        private static int Find(List<string> lines, string section, string key, out int sectionEnd)
        {
            // sectionEnd stays -1 when the section is never seen; otherwise it points just after
            // the section's last non-empty line. For the lines [ECR], IP=, blank, [FORM], a search
            // in ECR for a missing key returns -1 with sectionEnd 2, so a new key lands right
            // after IP=.
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = string.Equals(line, "[" + section + "]", StringComparison.OrdinalIgnoreCase);
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection) continue;
                if (line.Length > 0) sectionEnd = i + 1;
                int eq = line.IndexOf('=');
                // eq > 0 skips lines that have no '=' and lines that start with it.
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public static string GetIniValue(string section, string key)
        {
            List<string> lines = ReadLines();
            int end;
            int i = Find(lines, section, key, out end);
            // A missing key reads as an empty string; the value is everything after the first '=',
            // trimmed.
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public static void SetIniValue(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int end;
            int i = Find(lines, section, key, out end);
            // The key is written in the caller's case. The line replaces the existing one, is
            // inserted at the section's end, or is appended under a new section header when the
            // section is absent.
            string line = key + "=" + value;
            if (i >= 0)
                lines[i] = line;
            else if (end >= 0)
                lines.Insert(end, line);
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            File.WriteAllLines(IniPath, lines.ToArray(), Encoding.UTF8);
        }
    }
}
