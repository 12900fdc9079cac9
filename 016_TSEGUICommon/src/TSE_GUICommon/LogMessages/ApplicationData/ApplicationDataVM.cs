/*
 * Wraps an application-data log message model for data binding. The constructor passes the model
 * to SetValues, which substitutes a new empty model for null. After construction, Model is
 * therefore non-null unless the public setter replaces it. The certified-data view model is built
 * from Model.CertifiedData on first read and then cached. ToDataTransferObject hands back the same
 * model instance.
 */
using CytaNex.LogMessages.ApplicationData;
using TSE_GUICommon.CertifiedData;
using TSE_GUICommon.General;

namespace TSE_GUICommon.LogMessages.ApplicationData
{
    public class ApplicationDataVM : ABaseVM, IConvertableViewModel<CytaNex.LogMessages.ApplicationData.ApplicationData>
    {
        private string mTLVAsString;
        private ACertifiedDataVM mACertifiedData;


        public ApplicationDataVM(CytaNex.LogMessages.ApplicationData.ApplicationData pModel)
        {
            SetValues(pModel);
        }

        public string TLVAsString
        {
            get
            {
                return mTLVAsString;
            }
            set
            {
                mTLVAsString = value;
                ThrowPropertyChangedEvent("TLVAsString");
            }
        }     

        public ACertifiedDataVM ACertifiedData
        {
            get
            {
                // Built once and cached, so a later change to Model does not rebuild it unless the
                // property is first set to null.
                if (mACertifiedData == null)
                {
                    mACertifiedData = CertifiedDataVMFactory.Build(Model.CertifiedData);
                }                
                return mACertifiedData;
            }
            set
            {
                mACertifiedData = value;
                ThrowPropertyChangedEvent("ACertifiedData");
            }
        }

        public CytaNex.LogMessages.ApplicationData.ApplicationData Model { get; set; }

        public void SetValues(CytaNex.LogMessages.ApplicationData.ApplicationData pModel)
        {
            // Substituting an empty model keeps the ACertifiedData getter from dereferencing null
            // on first read.
            if (pModel == null)
            {
                pModel = new CytaNex.LogMessages.ApplicationData.ApplicationData();
            }

            Model = pModel;

        }

        public CytaNex.LogMessages.ApplicationData.ApplicationData ToDataTransferObject()
        {
            return Model;
        }
    }
}
