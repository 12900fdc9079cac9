/*
 * Declares file system helpers: creating a directory, listing directory and folder structure as
 * text lines, and creating a lock file.
 */
using System.Collections.Generic;
using System.IO;

namespace DALNETEC_Core.Service.ServiceContract
{
    public interface ILowLevelIOService
    {
        bool CreateDirectoryCompleteWithVisualisation(DirectoryInfo pPath);

        List<string> GetViewDirectoryStructureLines(string targetDirectory, List<string> targetFilter);

        List<string> GetFolderStructure(string filename);

        FileInfo CreateLockFile(string pFullPathName);
    }
}
