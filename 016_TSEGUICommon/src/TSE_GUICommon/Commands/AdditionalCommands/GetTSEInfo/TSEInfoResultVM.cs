/*
 * Exposes a TSE info result to views, chiefly its public key as a ByteListVM. SetValues stores the
 * model as given, including null, and ToDataTransferObject returns it unchanged.
 */
using TSE_GUICommon.Commands.General.Response;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;

namespace TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo
{
    public class TSEInfoResultVM : AResultVM, IConvertableViewModel<TSEInfoResult>
    {

        #region properties

        public TSEInfoResult Model { get; set; }

        private ByteListVM mPublicKey;
        public ByteListVM PublicKey
        {
            get
            {
                // The wrapper is created on first read and cached. With a null Model the getter
                // returns null, and a Model replaced later keeps the old wrapper until PublicKey
                // is set to null.
                if ((mPublicKey == null) && (Model != null))
                { 
                     mPublicKey = new ByteListVM(Model.PublicKey);

                }
                    return mPublicKey;
            }
            set
            {
                mPublicKey = value;
                ThrowPropertyChangedEvent("PublicKey");
            }
        }
        #endregion

        public TSEInfoResultVM(TSEInfoResult pModel) : base(pModel)
        {
            SetValues(pModel);
        }

        #region IViewModel



        public void SetValues(TSEInfoResult pModel)
        {
            Model = pModel;
        }

        public TSEInfoResult ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
