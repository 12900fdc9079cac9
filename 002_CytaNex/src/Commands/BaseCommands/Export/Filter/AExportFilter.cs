/*
 * Base for export filters. IsFilteredOut returns true to drop a tar entry, and IsEnabled, false by
 * default, decides whether a filter list applies the filter at all.
 */
using CytaNex.Helper.TarContainer;

namespace CytaNex.Commands.BaseCommands.Export.Filter
{
    public abstract class AExportFilter
    {
        public abstract bool IsFilteredOut(TarContainerFile pCurrent);

        public bool IsEnabled
        {
            get;
            set;
        }
    }
}
