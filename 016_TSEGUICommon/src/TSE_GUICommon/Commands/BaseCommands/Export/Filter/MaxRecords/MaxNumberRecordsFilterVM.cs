using CytaNex.Commands.BaseCommands.Export.Filter.MaxResults;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.MaxRecords
{
    /// <summary>
    /// VM for MaxNumberRecordsFilter.
    /// </summary>
    public class MaxNumberRecordsFilterVM : AExportFilterVM, IConvertableViewModel<NaxNumberRecordsFilter>
    {
        // Values VM representing all choices of max numbers of records to export.  
        private MaxNumberRecordsListVM mMaxRecords;

        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public MaxNumberRecordsFilterVM(NaxNumberRecordsFilter pFilter) : base(pFilter)
        {
            SetValues(pFilter);
            Caption = "MaxNumberRecords";
            // Set after SetValues, so this filter always starts disabled.
            FilterEnabled = false;
        }

        /// <summary>
        /// Gets and sets MaxRecords VM.
        /// </summary>
        public MaxNumberRecordsListVM MaxRecords
        {
            get
            {
                if (mMaxRecords == null)
                {
                    // Built on first read, so a fresh filter offers the preset choices with 100
                    // selected.
                    mMaxRecords = new MaxNumberRecordsListVM();
                    
                }
                return mMaxRecords;
            }
            set
            {
                mMaxRecords = value;
                ThrowPropertyChangedEvent("MaxRecords");
            }
        }

        #region IConvertableViewModel Implementation

        /// <summary>
        /// Gets the Data Model.
        /// </summary>
        public NaxNumberRecordsFilter Model { get; set; }

        /// <summary>
        /// Sets ViewModel and Data Model.
        /// </summary>
        public void SetValues(NaxNumberRecordsFilter pModel)
        {
            if (pModel == null)
            {
                pModel = new NaxNumberRecordsFilter();
            }
            // Model.MaxRecords is not read back into the list; the selection always starts at the
            // preset default.
            Model = pModel;
        }

        /// <summary>
        /// Converts info in ViewModel to Data Model and returns the Data Model.
        /// </summary>
        public NaxNumberRecordsFilter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new NaxNumberRecordsFilter();
            }
            if (this.MaxRecords != null)
            {
                // SelectedItem is copied even when the filter is disabled; IsEnabled tells the
                // receiver whether to use it.
                Model.MaxRecords = this.MaxRecords.SelectedItem;
            }
            Model.IsEnabled = FilterEnabled;
            return Model;
        }
        #endregion
    }
}
