using System.Windows;
using Common_Journal.JournalModels.General.DataModel.Metadata;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Model.Metadata
{
    /// <summary>
    /// Describes one journal data model (name, version, what it can do) for lists and converters.
    /// </summary>
    public class JournalModelMetadataVM : ABaseVM, IConvertableViewModel<JournalDataModelMetadata>
    {
        private Visibility mSupportedDataFormatsVisibility;

        public JournalModelMetadataVM(JournalDataModelMetadata pModel)
        {
            SetValues(pModel);
        }

        public JournalDataModelMetadata Model { get; set; }

        public string Name => Model?.NameAsString;

        public string Version => Model?.GetVersionAsString();

        public string SupportedFileFormats => Model?.SupportedFileFormats == null ? "" : string.Join(", ", Model.SupportedFileFormats);

        public Visibility SupportedDataFormatsVisibility
        {
            get => mSupportedDataFormatsVisibility;
            set
            {
                mSupportedDataFormatsVisibility = value;
                ThrowPropertyChangedEvent();
            }
        }

        public void SetValues(JournalDataModelMetadata pModel)
        {
            Model = pModel;
            Caption = Model?.ToString();
        }

        public JournalDataModelMetadata ToDataTransferObject()
        {
            return Model;
        }
    }
}
