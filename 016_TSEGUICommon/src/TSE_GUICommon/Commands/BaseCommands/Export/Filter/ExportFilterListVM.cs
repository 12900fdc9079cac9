using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Commands.BaseCommands.Export.Filter.Client;
using CytaNex.Commands.BaseCommands.Export.Filter.MaxResults;
using CytaNex.Commands.BaseCommands.Export.Filter.TID;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.MaxRecords;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.MiscFilter;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.TransactionID;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.TypeFilter;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using DateFilterModel = CytaNex.Commands.BaseCommands.Export.Filter.Date.DateFilter;
using TypeFilterModel = CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter
{
    /// <summary>
    /// ViewModel for a list of filters.
    /// </summary>
    public class ExportFilterListVM : ListVM<AExportFilterVM>, IConvertableViewModel<ExportFilterList>
    {
        /// <summary>
        /// .ctor for ExportFilterListVM.
        /// </summary>
        public ExportFilterListVM(ExportFilterList pModel)
        {
            // SetValues also fills the list, so every new instance starts with all five filters.
            SetValues(pModel);
        }

        /// <summary>
        /// Inits the FilterList.
        /// </summary>
        private void InitFilter() 
        {
            // The order here is the order in which the filters are listed and exported. Each
            // filter is built from the model's filter of its type, or gets a fresh default model
            // when the list holds none.
            Add(new DateFilterVM(Model.GetFilterByType(typeof(DateFilterModel)) as DateFilterModel));
            Add(new TransactionIDFilterVM(Model.GetFilterByType(typeof(TransactionIDFilter)) as TransactionIDFilter));
            Add(new TypeFilterVM(Model.GetFilterByType(typeof(TypeFilterModel)) as TypeFilterModel));
            Add(new ClientIDFilterVM(Model.GetFilterByType(typeof(ClientIDFilter)) as ClientIDFilter));
            Add(new MaxNumberRecordsFilterVM(Model.GetFilterByType(typeof(NaxNumberRecordsFilter)) as NaxNumberRecordsFilter));
        
        }

        /// <summary>
        /// Data Model
        /// </summary>
        public ExportFilterList Model { get; set; }

        /// <summary>
        /// Sets Data Model.
        /// </summary>
        public void SetValues(ExportFilterList pModel)
        {
            if (pModel == null)
            {
                pModel = new ExportFilterList();
            }
            Model = pModel;
            // Each call appends all five filters again, so calling SetValues on an existing list
            // adds duplicates.
            InitFilter();
        }

        /// <summary>
        /// Converts ViewModel data to data model and returns the data model.
        /// </summary>
        public ExportFilterList ToDataTransferObject()
        {
            // A new list is built on every call, replacing the old Model instance, so earlier
            // returned lists are not updated.
            Model = new ExportFilterList();
            if (Items != null) 
            {
                foreach (AExportFilterVM item in Items) 
                {
                    // Every filter is converted, enabled or not; each one carries its own
                    // IsEnabled flag. A filter view model type unknown to FilterFactory throws
                    // ArgumentException.
                    Model.Add(FilterFactory.ToModel(item));
                }
            }
            return Model;
        }
    }
}
