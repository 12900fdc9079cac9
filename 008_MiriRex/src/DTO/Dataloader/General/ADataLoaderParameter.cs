/*
 * Common base for loader parameters: the storages to read from and a working directory.
 */
using Common_Journal.Storage.General;
using System.IO;

namespace MiriRex.DTO.Dataloader.General
{
    public abstract class ADataLoaderParameter
    {
        public StorageList StoragesToLoadFrom { get; set; }

        public DirectoryInfo WorkingDirectory { get; set; }

        /// <summary>
        /// Builds two lines of text; the storage list uses its own ToString, and a missing working
        /// directory shows as "not set".
        /// </summary>
        public override string ToString()
        {
            string wString = "";
            wString += "Storages: " + StoragesToLoadFrom + "\n";
            wString += "WorkingDirectory: ";
            if (WorkingDirectory != null)
            {
                wString += WorkingDirectory.FullName + "\n";
            }
            else
            {
                wString += "not set\n";
            }

            return wString;
        }
    }
}
