/*
 * Holds a directory path with a description for a list of predefined choices. Setting a path that
 * does not exist disables the item, and a later existing path does not enable it again.
 */
using System.IO;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage.PredefinedPaths
{
    public class PredefinedPathVM:ABaseVM
    {
        private string mPath;

        public string Path
        {
            get
            {
                return mPath;
            }
            set
            {
                if (!Directory.Exists(value))
                {
                    IsEnabled = false;
                }

                mPath = value;
            }
        }
        public string Description { get; set; }
    }
}
