using System;
using CytaNex.Commands.BaseCommands.Export.Filter.Client;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.General;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.MiscFilter
{
    /// <summary>
    /// VM for ClientIDFilter, a filter for exported logs.
    /// </summary>
    public class ClientIDFilterVM : AExportFilterVM, IConvertableViewModel<ClientIDFilter>
    {
        // Client ID value
        private String mClientID;
        
        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public ClientIDFilterVM(ClientIDFilter pFilter) : base(pFilter)
        {
            // SetValues loads ClientID from the model, so the field starts at the model's value.
            SetValues(pFilter);
            Caption = "ClientID";
        }

        /// <summary>
        /// Gets and sets the ClientID to filter for.
        /// </summary>
        public String ClientID
        {
            get { return mClientID; }
            set
            {
                mClientID = value;
                ThrowPropertyChangedEvent("ClientID");
            }
        }

        #region IConvertableViewModel Implementation

        /// <summary>
        /// Underlying Data Model.
        /// </summary>
        public ClientIDFilter Model { get; set; }

        /// <summary>
        /// Sets the ViewModel and Data Model.
        /// </summary>
        public void SetValues(ClientIDFilter pModel)
        {
            if (pModel == null)
            {
                pModel = new ClientIDFilter();
            }
            Model = pModel;
            // ClientID goes through the property setter, so a property-changed event fires during
            // construction.
            ClientID = Model.ClientID;
        }

        /// <summary>
        /// Converts ViewModel values to data model and returns the data model.
        /// </summary>
        public ClientIDFilter ToDataTransferObject()
        {
            if (Model == null) 
            {
                Model = new ClientIDFilter();
            }
            // ClientID is copied without checks; null or empty passes through unchanged.
            Model.ClientID = ClientID;
            // IsEnabled comes from FilterEnabled in the base class and is set on every conversion.
            Model.IsEnabled = FilterEnabled;

            return Model;
        }
        #endregion
    }
}
