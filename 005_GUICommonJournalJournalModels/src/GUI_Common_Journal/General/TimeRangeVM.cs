/*
 * Displays a TimeRange as two lazily cached strings: the start and end dates, and the day count.
 * It also copies the range's ToString text to the clipboard. SetValues only stores the model and
 * raises no notification. Once the strings have been read, they keep their old values after a new
 * model is set, unless they are assigned null or empty.
 */
using System;
using System.Windows;
using CommonGeneral = Common_Journal.General;
using GUICommonGeneral = TSE_GUICommon.General;
namespace GUI_Common_Journal.General {
    public class TimeRangeVM : GUICommonGeneral.ABaseVM, GUICommonGeneral.IConvertableViewModel<CommonGeneral.TimeRange> {
        public TimeRangeVM(CommonGeneral.TimeRange pModel) {
            SetValues(pModel);
        }

        #region RangeAsString

        private String mRangeAsString;
        public String RangeAsString {
            get {
                if (String.IsNullOrEmpty(mRangeAsString) && Model != null) {
                    // The short date pattern "d" follows the current culture, so the text differs
                    // between locales.
                    mRangeAsString = Model.Start.ToString("d")+" - "+Model.End.ToString("d");
                }

                return mRangeAsString;
            }
            set {
                mRangeAsString = value;
                ThrowPropertyChangedEvent("RangeAsString");
            }
        }

        #endregion RangeAsString
        #region SpanAsString

        private String mSpanAsString;
        public String SpanAsString {
            get {
                if (String.IsNullOrEmpty(mSpanAsString) && Model != null) {
                    // Days counts whole days of the difference and drops any remainder; adding one
                    // makes the count inclusive. A range from midnight of one day to midnight two
                    // days later gives 2 and shows "3 Tage".
                    TimeSpan lSpan = Model.End - Model.Start;
                    mSpanAsString = (lSpan.Days+1) + " Tage";
                }

                return mSpanAsString;
            }
            set {
                mSpanAsString = value;
                ThrowPropertyChangedEvent("SpanAsString");
            }
        }

        #endregion SpanAsString

        #region CopyCommand

        private GUICommonGeneral.RelayCommand mCopyCommand;
        public GUICommonGeneral.RelayCommand CopyCommand {
            get {
                if (mCopyCommand == null) {
                    mCopyCommand = new GUICommonGeneral.RelayCommand(CopyCommandExecute, CopyCommandCanExecute);
                }
                return mCopyCommand;
            }
        }

        private void CopyCommandExecute(object pObj) {
            // Copies Model.ToString, not the RangeAsString text shown in the view.
            if(Model!=null)
                Clipboard.SetText(Model.ToString());
        }

        private bool CopyCommandCanExecute(object pObj) {
            return Model!=null;
        }

        #endregion CopyCommand

        #region ICONVERTABLE_VIEWMODEL

        public CommonGeneral.TimeRange Model { get; set; }
        public void SetValues(CommonGeneral.TimeRange pModel) {
            Model = pModel;
        }

        public CommonGeneral.TimeRange ToDataTransferObject() {
            return Model;
        }
        #endregion ICONVERTABLE_VIEWMODE
    }
}
