/*
 * Presents a Ratio model with a derived Percent and a lazily built text form. SetValues replaces a
 * null model with a new Ratio, stores it and sets Percent to A divided by B, times 100. When B is
 * zero it skips the division and leaves Percent unchanged.
 */
using System;
using GUICommonGeneral = TSE_GUICommon.General;
using CommonGeneral = Common_Journal.General;
using System.Windows;

namespace GUI_Common_Journal.General.Ratio {
    public class RatioVM : GUICommonGeneral.ABaseVM, GUICommonGeneral.IConvertableViewModel<Common_Journal.General.Ratio> {
        public RatioVM(Common_Journal.General.Ratio pModel) {
            SetValues(pModel);
        }

        /// <summary>
        /// Plain auto-property without change notification, so bindings see only the value present
        /// when they read it.
        /// </summary>
        public decimal Percent { get; set; }

        #region AsString

        private String mAsString;
        public String AsString {
            get {
                // Built from Model.ToString on first read and cached. Assigning null or an empty
                // string makes the next read rebuild it.
                if (String.IsNullOrEmpty(mAsString) && Model != null) {
                    mAsString = Model.ToString();
                }
                return mAsString;
            }
            set {
                mAsString = value;
                ThrowPropertyChangedEvent("AsString");
            }
        }
        #endregion AsString

        #region ICONVERTABLE_VIEWMODEL
        public Common_Journal.General.Ratio Model { get; set; }
        public void SetValues(Common_Journal.General.Ratio pModel) {
            if (pModel == null) {
                pModel = new Common_Journal.General.Ratio();
            }
            Model = pModel;
            if (Model.B != 0) {
                Percent = (Model.A / Model.B) * 100;
            }
        }

        public Common_Journal.General.Ratio ToDataTransferObject() {
            return Model;
        }
        #endregion ICONVERTABLE_VIEWMODE
    }
}
