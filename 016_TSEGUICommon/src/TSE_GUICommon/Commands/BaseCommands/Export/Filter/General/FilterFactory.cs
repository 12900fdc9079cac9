/*
 * Maps between export filter data models and their view models by checking runtime types. ToVM
 * wraps a model in the matching filter VM, and ToModel asks a VM for its data model through its
 * ToDataTransferObject. ExportFilterListVM.ToDataTransferObject calls ToModel for each listed
 * filter, so a new filter type needs a branch in both methods here.
 */
using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Commands.BaseCommands.Export.Filter.Client;
using CytaNex.Commands.BaseCommands.Export.Filter.Date;
using CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType;
using CytaNex.Commands.BaseCommands.Export.Filter.MaxResults;
using CytaNex.Commands.BaseCommands.Export.Filter.TID;
using System;
using System.Linq;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.MaxRecords;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.MiscFilter;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.TransactionID;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.TypeFilter;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.General
{
    /// <summary>
    /// Factory class for generating VM instances from models and vice versa.
    /// </summary>
    public static class FilterFactory
    {
        /// <summary>
        /// Gets a VM from the corresponding data model.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown for an unknown filter type.</exception>
        public static AExportFilterVM ToVM(AExportFilter pFilter)
        {
            // Uses "is" checks in this order, so a subclass of a listed model type gets the VM of
            // the first base type it matches.
            if (pFilter is NaxNumberRecordsFilter) return new MaxNumberRecordsFilterVM((NaxNumberRecordsFilter)pFilter);
            if (pFilter is ClientIDFilter) return new ClientIDFilterVM((ClientIDFilter)pFilter);
            if (pFilter is TransactionIDFilter) return new TransactionIDFilterVM((TransactionIDFilter)pFilter);
            if (pFilter is CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter) return new TypeFilterVM((CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter)pFilter);
            if (pFilter is CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter) return new DateFilterVM((CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter)pFilter);

            // Reached for any type not listed above, and also for null, because "is" is false for
            // a null reference.
            throw new ArgumentException("Unknown filter type.", "pFilter");
        }

        /// <summary>
        /// Gets a model from the matching VM.
        /// </summary>
        /// <exception cref="ArgumentException">Thrown for an unknown filter VM type.</exception>
        public static AExportFilter ToModel(AExportFilterVM pFilter)
        {
            // Each of these VMs returns its own Model instance after writing its current values
            // and FilterEnabled into it, so the returned model is the one the VM already holds and
            // not a new copy.
            if (pFilter is MaxNumberRecordsFilterVM) return ((MaxNumberRecordsFilterVM)pFilter).ToDataTransferObject();
            if (pFilter is ClientIDFilterVM) return ((ClientIDFilterVM)pFilter).ToDataTransferObject();
            if (pFilter is TransactionIDFilterVM) return ((TransactionIDFilterVM)pFilter).ToDataTransferObject();
            if (pFilter is TypeFilterVM) return ((TypeFilterVM)pFilter).ToDataTransferObject();
            if (pFilter is DateFilterVM) return ((DateFilterVM)pFilter).ToDataTransferObject();

            // Any VM type without a branch here makes the whole filter list conversion throw.
            throw new ArgumentException("Unknown filter type.", "pFilter");
        }
    }
}
