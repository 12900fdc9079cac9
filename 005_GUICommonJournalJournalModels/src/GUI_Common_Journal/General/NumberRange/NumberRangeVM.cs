/*
 * Wraps a NumberRange model for display. SetValues stores the model, copies its Caption and caches
 * its ToString text in RangeAsString, which raises a change notification. A null model is replaced
 * by a new empty NumberRange, so Model is set after construction, and ToDataTransferObject returns
 * that same instance.
 */
using GUI_Common_Journal.Common;
using System;

namespace GUI_Common_Journal.General.NumberRange {
    public class NumberRangeVM : ABaseVM, IConvertableViewModel<Common_Journal.General.NumberRange> {
        public NumberRangeVM(Common_Journal.General.NumberRange pModel) {
            SetValues(pModel);
        }
        #region RangeAsString
        private String mRangeAsString;
        /// <summary>
        /// Holds the text taken from Model.ToString when SetValues ran; assigning Model directly
        /// afterwards does not refresh it.
        /// </summary>
        public String RangeAsString {
            get { return mRangeAsString; }
            set {
                mRangeAsString = value;
                ThrowPropertyChangedEvent("RangeAsString");
            }
        }
        #endregion RangeAsString

        #region ICONVERTABLE_VIEWMODEL

        public Common_Journal.General.NumberRange Model { get; set; }
        public void SetValues(Common_Journal.General.NumberRange pModel) {
            if (pModel == null) {
                pModel = new Common_Journal.General.NumberRange();
            }
            Model = pModel;
            if(Model!=null)
                RangeAsString = Model.ToString();
            Caption = pModel.Caption;
        }

        public Common_Journal.General.NumberRange ToDataTransferObject() {
            return Model;
        }
        #endregion ICONVERTABLE_VIEWMODE
    }
}
