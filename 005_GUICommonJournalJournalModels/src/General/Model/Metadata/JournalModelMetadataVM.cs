/*
 * Shows a JournalDataModelMetadata's name, version and description. Each is read from the current
 * model on every access and is null when there is no model. The caption is the model's text, set
 * in SetValues.
 */
using System.Windows;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.General.Model.Metadata
{
    /// <summary>
    /// Describes one journal data model (name, version, description) for lists and converters.
    /// </summary>
    public class JournalModelMetadataVM : ABaseVM, IConvertableViewModel<JournalDataModelMetadata>
    {
        /// <summary>
        /// Starts as Visible, the default value of the enum, until a caller sets it.
        /// </summary>
        private Visibility mSupportedDataFormatsVisibility;

        public JournalModelMetadataVM(JournalDataModelMetadata pModel)
        {
            SetValues(pModel);
        }

        public JournalDataModelMetadata Model { get; set; }

        /// <summary>
        /// These reads follow Model, so after SetValues they return the new model's values.
        /// </summary>
        public string Name => Model?.NameAsString;

        public string Version => Model?.GetVersionAsString();

        public string Description => Model?.Description;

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
            // Null when the model is null.
            Caption = Model?.ToString();
        }

        public JournalDataModelMetadata ToDataTransferObject()
        {
            return Model;
        }
    }
}
