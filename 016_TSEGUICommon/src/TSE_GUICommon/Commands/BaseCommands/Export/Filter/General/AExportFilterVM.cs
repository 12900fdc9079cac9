/*
 * Base for export filter view models: it keeps the filter model and mirrors its IsEnabled flag in
 * FilterEnabled, which raises change events for binding.
 */
using CytaNex.Commands.BaseCommands.Export.Filter;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.General
{
    public abstract class AExportFilterVM: ABaseVM, IConvertableViewModel<AExportFilter>
    {
        //Felder
        private bool mFilterEnabled;

        //Konstruktven
        protected AExportFilterVM(AExportFilter pFilter)
        {
            SetValues(pFilter);
        }

        //Properties
        public bool FilterEnabled
        {
            get { return mFilterEnabled; }
            set { mFilterEnabled = value; ThrowPropertyChangedEvent("FilterEnabled"); }
        }

        //IConvertableInterface
        public AExportFilter Model { get; set; }
        public void SetValues(AExportFilter pModel)
        {
            // A null filter leaves Model null and FilterEnabled false.
            if (pModel == null) { return; }
            Model = pModel;
            FilterEnabled = Model.IsEnabled;
        }
        public AExportFilter ToDataTransferObject()
        {
            // FilterEnabled is not written back here; the returned model keeps the IsEnabled it
            // already had.
            return Model;
        }
    }
}
