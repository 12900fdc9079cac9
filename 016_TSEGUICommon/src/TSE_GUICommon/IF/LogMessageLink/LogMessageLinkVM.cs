/*
 * View model for a single LogMessageLink model. SetValues replaces a null argument with a new
 * default model, stores it, and copies its Error and SignatureCounter into notifying properties.
 * TSESerial is created lazily from the model's serial bytes, or as a hidden empty ByteListVM when
 * there is no model. Every read of TSESerial collapses the copy command and the length display and
 * hides the view style. ToDataTransferObject returns the stored model reference itself.
 */
using CytaNex.IF.LogMessageLink;
using System;
using System.Windows;
using TSE_GUICommon.General;
using TSE_GUICommon.General.ByteList;

namespace TSE_GUICommon.IF.LogMessageLink
{
    public class LogMessageLinkVM : ABaseVM, IConvertableViewModel<CytaNex.IF.LogMessageLink.LogMessageLink>
    {
        #region Public-Members

        ByteListVM mTSESerial;
        String mTSEError;
        long mLogMessageCounter;
        #endregion

        #region Private-Members

        #endregion


        #region Constructor

        public LogMessageLinkVM(CytaNex.IF.LogMessageLink.LogMessageLink pElement)
        {
            SetValues(pElement);
        }

        #endregion


        #region Public-Properties



        public String TSEError
        {
            get
            {
                return mTSEError;
            }
            set
            {
                // TSEError and LogMessageCounter are copies taken in SetValues, so later changes
                // to the model show up only after SetValues runs again.
                mTSEError = value;
                ThrowPropertyChangedEvent("TSEError");
            }
        }

        public long LogMessageCounter
        {
            get
            {
                return mLogMessageCounter;
            }
            set
            {
                mLogMessageCounter = value;
                ThrowPropertyChangedEvent("LogMessageCounter");
            }
        }


        public ByteListVM TSESerial
        {
            get
            {
                if (mTSESerial == null && Model != null)
                {
                    mTSESerial = new ByteListVM(this.Model.TSESerial);
                }
                else if (mTSESerial == null)
                {
                    // This branch is reached only when Model is null. SetValues never leaves Model
                    // null, but the public Model setter can.
                    mTSESerial = new ByteListVM(null);
                    mTSESerial.SetInvisible();
                }

                // These display settings are reapplied on every read, so they also apply to a
                // ByteListVM that was assigned through the setter.
                mTSESerial.CopyCommandVisibility = Visibility.Collapsed;
                mTSESerial.LengthVisibility = Visibility.Collapsed;

                if (mTSESerial.ViewStyle != null)
                {
                    mTSESerial.ViewStyle.SetInvisible();
                }
                return mTSESerial;
            }
            set
            {
                mTSESerial = value;
                ThrowPropertyChangedEvent("TSESerial");
            }

        }


        public CytaNex.IF.LogMessageLink.LogMessageLink Model { get; set; }


        #endregion


        #region Public-Functions

        public void SetValues(CytaNex.IF.LogMessageLink.LogMessageLink pModel)
        {
            if (pModel == null)
            {
                // Substituting a default model means the reads of Model.Error and
                // Model.SignatureCounter below never dereference null.
                pModel = new CytaNex.IF.LogMessageLink.LogMessageLink();
            }

            Model = pModel;

            TSEError = Model.Error;

            // The counter is held as a long, and GetLogMessageWithHighestSigCounter compares this
            // copy rather than the model.
            LogMessageCounter = Model.SignatureCounter;




        }

        public CytaNex.IF.LogMessageLink.LogMessageLink ToDataTransferObject()
        {
            return Model;
        }

        #endregion

    }
}
