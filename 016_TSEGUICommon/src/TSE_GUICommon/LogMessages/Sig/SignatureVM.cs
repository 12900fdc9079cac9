/*
 * Wraps a signature model for display. One constructor takes the model directly. The other wraps
 * raw signature bytes in a new Signature first. SetValues substitutes an empty model for null and
 * precomputes the Base64 text. The Value byte list is built lazily from SignatureValue on first
 * read and cached.
 */
using CytaNex.Helper.ByteList;
using CytaNex.LogMessages.Sig;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.LogMessages.Sig
{
    public class SignatureVM : ABaseVM, IConvertableViewModel<Signature>
    {
        private string mAsBase64;
        private ByteListVM mValue;

        public SignatureVM(Signature pModel)
        {
            SetValues(pModel);
        }

        public SignatureVM(ByteList pSignatureValue)
        {
            // Both constructors go through SetValues, so the Base64 text is derived the same way
            // in either case.
            var pModel = new Signature { SignatureValue = pSignatureValue };
            SetValues(pModel);
        }

        public ByteListVM Value
        {
            get
            {
                // Cached after the first read, so assigning a new model through SetValues does not
                // refresh Value once it exists.
                if (mValue == null && Model != null)
                {
                    mValue = new ByteListVM(Model.SignatureValue);
                }
                return mValue;
            }
            set
            {
                mValue = value;
                ThrowPropertyChangedEvent("Value");
            }
        }

        public string AsBase64
        {
            get
            {
                return mAsBase64;
            }
            set
            {
                mAsBase64 = value;
                ThrowPropertyChangedEvent("AsBase64");
            }
        }

        public Signature Model { get; set; }

        public void SetValues(Signature pModel)
        {
            if (pModel == null)
            {
                pModel = new Signature();
            }

            Model = pModel;

            // With no signature bytes, AsBase64 stays null.
            if (Model.SignatureValue != null)
            {
                // Encodes Count bytes from the start of the array. For example, the bytes 01 02 03
                // give "AQID".
                AsBase64 = System.Convert.ToBase64String(Model.SignatureValue.ToArray(),0,Model.SignatureValue.Count);
            }
        }
        public Signature ToDataTransferObject()
        {
            return Model;
        }
    }
}
