/*
 * Presents a ConversionResult, captioned with the target model's text. The converted journal is
 * wrapped by JournalVMFactory on the first read of ConvertedData and cached until SetValues
 * replaces the model.
 */
using Common_Journal.Converter.ResultParameter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Model;

namespace GUI_Common_Journal.JournalModels.General.Conversion.Result
{
    /// <summary>
    /// One conversion's result: the converted journal, shown through its own view model.
    /// </summary>
    public class ConversionResultVM : ABaseVM, IConvertableViewModel<ConversionResult>
    {
        private AJournalDataModelVM mConvertedData;

        public ConversionResultVM(ConversionResult pModel)
        {
            SetValues(pModel);
        }

        public ConversionResult Model { get; set; }

        /// <summary>
        /// A null from the factory is not cached, so each read asks again.
        /// </summary>
        public AJournalDataModelVM ConvertedData =>
            mConvertedData ?? (mConvertedData = JournalVMFactory.Build(Model?.ConvertedData));

        /// <summary>
        /// Null when there is no model; otherwise, the time in its default string form.
        /// </summary>
        public string ConversionTime => Model?.ConversionTime.ToString();

        public void SetValues(ConversionResult pModel)
        {
            Model = pModel;
            // Forces the next ConvertedData read to build from the new model.
            mConvertedData = null;
            Caption = pModel?.TargetModel?.ToString();
        }

        public ConversionResult ToDataTransferObject()
        {
            return Model;
        }
    }
}
