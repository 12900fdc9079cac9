/*
 * Result of an export, carrying the FileInfo of the produced tar file. Copies share that FileInfo
 * object with their source.
 */
using CytaNex.Commands.General.Result;
using System.IO;

namespace CytaNex.Commands.BaseCommands.Export
{
    public class ExportResult : AResult
    {
        public ExportResult(ExportResult pOther) : base(pOther)
        {
            if(pOther == null)
            {
                return;
            }
            TarFile = pOther.TarFile;            
        }

        public ExportResult() : base()
        {
        }

        public FileInfo TarFile
        {
            get;
            set;
        }
        public override string ToString()
        {
            // With no TarFile set, the text is only the header line "ExportResult: \n".
            string result = "ExportResult: \n";
            if (TarFile != null)
            {
                result += "TarFile: " + TarFile.FullName;
            }            
            return result;
        }
    }

    
}
