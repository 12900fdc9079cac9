/*
 * Wraps a ConversionResultList as a list of ConversionResultVM items, one per result, and returns
 * the same model object unchanged when converted back.
 */
using Common_Journal.Converter.ResultParameter;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;

namespace GUI_Common_Journal.JournalModels.General.Conversion.Result
{
    public class ConversionResultListVM : ListVM<ConversionResultVM>, IConvertableViewModel<ConversionResultList>
    {
        public ConversionResultListVM(ConversionResultList pList)
        {
            SetValues(pList);
        }

        public ConversionResultListVM(ConversionResult pResult)
        {
            var conversionResultList = new ConversionResultList {pResult};
            SetValues(conversionResultList);
        }

        public ConversionResultListVM()
        {
        }

        public ConversionResultList Model { get; set; }

        public void SetValues(ConversionResultList pModel)
        {
            // Items are appended to whatever the list already holds, without clearing it; a null
            // model leaves the list as it is.
            Model = pModel;
            if(Model != null)
            {
                foreach (var result in Model)
                {
                    ConversionResultVM resultVM = new ConversionResultVM(result);
                    Add(resultVM);
                }
            }
        }

        public ConversionResultList ToDataTransferObject()
        {
            return Model;
        }

        public void AddNewResult(ConversionResult pResult)
        {
            // Only the view-model list grows here; Model is not changed, so ToDataTransferObject
            // does not include this result.
            ConversionResultVM resultVM = new ConversionResultVM(pResult);
            Add(resultVM);
        }
    }
}
