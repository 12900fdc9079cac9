using CytaNex.LogMessages.Meta;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.General;
using TSE_GUICommon.General;
using TSE_GUICommon.General.EnumSelection;

namespace TSE_GUICommon.Commands.BaseCommands.Export.Filter.TypeFilter
{
    using CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType;

    /// <summary>
    /// VM for type filter for exported logs.
    /// </summary>
    public class TypeFilterVM : AExportFilterVM, IConvertableViewModel<TypeFilter>
    {
        // Chosen CertifiedDataType(s)
        private EnumSelectionVM<CertifiedDataType> mCertifiedDataType;

        /// <summary>
        /// Parameterized c-tor.
        /// </summary>
        public TypeFilterVM(TypeFilter pModel) : base (pModel)
        {
            // Caption is set before SetValues here, unlike the other filters; both only assign
            // fields, so the order has no effect.
            Caption = "LogType";
            SetValues(pModel);
        }

        /// <summary>
        /// Gets and sets which CertifiedDataTypes to filter for.
        /// </summary>
        public EnumSelectionVM<CertifiedDataType> CertifiedDataType
        {
            get 
            {
                // Created on first read, so the getter never returns null unless null is set from
                // outside.
                if (mCertifiedDataType == null) 
                {
                    mCertifiedDataType = new EnumSelectionVM<CytaNex.LogMessages.Meta.CertifiedDataType>();
                }
                return mCertifiedDataType; 
            }
            set
            {
                mCertifiedDataType = value;
                ThrowPropertyChangedEvent("CertifiedDataType");
            }
        }

        #region IConvertableViewModel Implementation

        /// <summary>
        /// Underlying data model.
        /// </summary>
        public TypeFilter Model { get; set; }

        /// <summary>
        /// Sets the underlying data model.
        /// </summary>
        public void SetValues(TypeFilter pModel)
        {
            if (pModel == null)
            {
                pModel = new TypeFilter();
            }
            Model = pModel;
            CertifiedDataType.SelectItem(pModel.CertifiedDataType);
        }

        /// <summary>
        /// Sets the underlying data model after converting ViewModel values.
        /// </summary>
        public TypeFilter ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TypeFilter();
            }
            Model.IsEnabled = FilterEnabled;
            // Normally true, because the getter creates the selection on demand.
            if (CertifiedDataType != null) 
            {
                // Whatever GetEnum returns is sent as the filter's type.
                Model.CertifiedDataType = CertifiedDataType.GetEnum();
            }
            return Model;
        }
        #endregion
    }
}
