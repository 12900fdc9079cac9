/*
 * Base view model for one journal data producer. It copies the software version, serial and
 * manufacturer from an ADataProducerInfo into bindable string properties, and it offers a command
 * that puts the model's text form on the clipboard. SetValues is called by the constructor; it
 * stores the model first and copies fields only when that model is non-null, so a null model
 * leaves the three properties unchanged. ToDataTransferObject returns the stored model, and edits
 * to the bindable properties are not written back to it here.
 */
using GUI_Common_Journal.Common;

using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;

namespace GUI_Common_Journal.JournalModels.General.Interpreter.JournalMetadata.JournalProducer
{
    public abstract class AJournalProducerInfoVM 
        : ABaseVM
        , IConvertableViewModel<ADataProducerInfo>
    {
        #region Declaration
        // Binding members
        private string mSoftwareVersion;
        private string mSerial;
        private string mBrand1;
        private RelayCommand mToClipboardCommand;

        #endregion

        #region Constructor

        protected AJournalProducerInfoVM(ADataProducerInfo pModel)
        {
            SetValues(pModel);
        }
        #endregion

        #region Binding members
        public string SoftwareVersion
        {
            get { return mSoftwareVersion; }
            set { mSoftwareVersion = value; ThrowPropertyChangedEvent("SoftwareVersion"); }
        }
        public string Serial
        {
            get { return mSerial; }
            set { mSerial = value; ThrowPropertyChangedEvent("Serial"); }
        }
        public string Brand
        {
            get { return mBrand1; }
            set { mBrand1 = value; ThrowPropertyChangedEvent("Brand"); }
        }
        #endregion

        #region IModelHolder
        public ADataProducerInfo Model { get; set; }
        #endregion

        #region Bindable Commands

        public RelayCommand ToClipboardCommand
        {
            get
            {
                if (mToClipboardCommand == null)
                {
                    mToClipboardCommand = new RelayCommand(ToClipboardCommandExecute, ToClipboardCommandCanExecute);
                }
                return mToClipboardCommand;
            }
        }

        private void ToClipboardCommandExecute(object pObj)
        {
            // Repeats the CanExecute test, because Execute can be called without it being checked
            // first.
            if(Model == null)
            {
                return;
            }

            // The clipboard gets whatever the concrete producer type's ToString returns.
            System.Windows.Clipboard.SetText(Model.ToString());
        }
        private bool ToClipboardCommandCanExecute(object pObj)
        {
            return (Model != null);
        }

        #endregion

        #region IConvertableViewModel

        public void SetValues(ADataProducerInfo pModel)
        {
            Model = pModel;

            if (Model != null)
            {
                // SoftwareVersion is taken only when it is non-null, so a null version keeps the
                // value shown before. Serial and Brand are copied even when they are null.
                if (Model.SoftwareVersion != null)
                {
                    SoftwareVersion = Model.SoftwareVersion;
                }

                // Common data
                Serial = Model.Serial;
                // Brand is filled from the model's Manufacturer field.
                Brand = Model.Manufacturer;
                if (Model.SoftwareVersion != null)
                {
                    SoftwareVersion = Model.SoftwareVersion;
                }
            }
        }

        public ADataProducerInfo ToDataTransferObject()
        {
            return Model;
        }
        #endregion
    }
}
