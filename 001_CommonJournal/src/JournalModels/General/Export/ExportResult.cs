/*
 * Reports where an export wrote its output: the target directory and the files created there.
 */
using System.Collections.Generic;
using System.IO;

namespace Common_Journal.JournalModels.General.Export
{
    public class ExportResult
    {
        public DirectoryInfo Directory { get; set; }
        public List<FileInfo> Files { get; set; }
    }
}
