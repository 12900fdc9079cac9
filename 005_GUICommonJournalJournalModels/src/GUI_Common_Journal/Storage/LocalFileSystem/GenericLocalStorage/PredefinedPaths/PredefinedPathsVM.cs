/*
 * Adds predefined directories to a list by wrapping each path and description in a
 * PredefinedPathVM, so missing directories arrive already disabled.
 */
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.Storage.LocalFileSystem.GenericLocalStorage.PredefinedPaths
{
    public class PredefinedPathsVM: ListVM<PredefinedPathVM>
    {
        public void Add(string pPath, string pDescription)
        {
            var ppVM = new PredefinedPathVM()
            {
                Description = pDescription,
                Path = pPath
            };

            Add(ppVM);
        }
    }
}
