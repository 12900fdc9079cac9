/*
 * Ordered list of export filters that decides whether a tar container entry is left out of an
 * export. Null entries and disabled filters are skipped in every method. An entry is dropped as
 * soon as one enabled filter rejects it, so the filters combine by OR. GetFilterByType finds a
 * filter by its exact runtime type, and AnyFilterActive tells callers whether any filtering is
 * switched on.
 */
using CytaNex.Helper.TarContainer;
using System;
using System.Collections.Generic;

namespace CytaNex.Commands.BaseCommands.Export.Filter
{
    public class ExportFilterList : List<AExportFilter>
    {
        /// <summary>
        /// Shallow copy: a null source gives an empty list, and otherwise the same filter objects
        /// are added.
        /// </summary>
        public ExportFilterList(ExportFilterList pOtherFilter)
        {
            if(pOtherFilter != null)
            {
                AddRange(pOtherFilter);
            }
            
        }


        public ExportFilterList() : base()
        {

        }

        /// <summary>
        /// Matches the exact runtime type only, so a subclass of pType is not found. Returns the
        /// first match, or null if none matches.
        /// </summary>
        public AExportFilter GetFilterByType(Type pType)
        {
            foreach (AExportFilter entry in this)
            {
                if (entry == null)
                {
                    continue;
                }
                if(entry.GetType() == pType)
                {
                    return entry;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false for an empty list or one with no enabled filters. With an enabled
        /// TypeFilter and an enabled TransactionIDFilter, an entry kept by the first but outside
        /// the second's range is filtered out.
        /// </summary>
        public bool IsFilterOut(TarContainerFile pCurrent)
        {
            foreach (AExportFilter entry in this)
            {
                if (entry == null)
                {
                    continue;
                }
                if (!entry.IsEnabled)
                {
                    continue;
                }
                if(entry.IsFilteredOut(pCurrent))
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            string result = "FilterList: \n";
            foreach (AExportFilter entry in this)
            {
                if (entry == null)
                {
                    continue;
                }
                // Filters that do not override ToString, such as the two shown here, print their
                // full type name.
                result += entry?.ToString() + "\n";
            }
            return result;
        }

        /// <summary>
        /// True as soon as one non-null entry is enabled, whatever its other settings.
        /// </summary>
        public bool AnyFilterActive()
        {
            foreach (AExportFilter entry in this)
            {
                if (entry == null)
                {
                    continue;
                }
                if (!entry.IsEnabled)
                {
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
