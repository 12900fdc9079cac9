/*
 * Exposes the four debug strings of an INSIKA exchange as view-model properties: the request and
 * the response, each as TLV and as plain bytes. SetValues stores the model and copies each string
 * out by its debug info type. These properties are copies, so they are not refreshed when the
 * model changes later.
 */
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.General.Container;

namespace GUI_Common_Journal.JournalModels.General.Security.InsikaSpecific.Debug
{
    public class InsikaDebugInformationVM:ABaseVM, IConvertableViewModel<InsikaDebugInformation>
    {
        public InsikaDebugInformationVM(InsikaDebugInformation pModel)
        {
            SetValues(pModel);
        }


        public string RequestTLVAsString { get; set; }

        public string RequestPlainBytes { get; set; }

        public string ResponseTLVAsString { get; set; }

        public string ResponsePlainBytesAsString { get; set; }

        public InsikaDebugInformation Model { get; set; }

        public void SetValues(InsikaDebugInformation pModel)
        {
            Model = pModel;

            // With a null model the four strings are left as they were: null after construction,
            // or their previous values on a later call.
            if (Model == null) return;

            RequestTLVAsString               = Model.GetInfoByType(InsikaDebugInfoType.RequestTLV);
            RequestPlainBytes                = Model.GetInfoByType(InsikaDebugInfoType.PlainRequest);
            ResponsePlainBytesAsString       = Model.GetInfoByType(InsikaDebugInfoType.PlainResponse);
            ResponseTLVAsString              = Model.GetInfoByType(InsikaDebugInfoType.ResponseTLV);   
        }

        public InsikaDebugInformation ToDataTransferObject()
        {
            return Model;
        }
    }
}
