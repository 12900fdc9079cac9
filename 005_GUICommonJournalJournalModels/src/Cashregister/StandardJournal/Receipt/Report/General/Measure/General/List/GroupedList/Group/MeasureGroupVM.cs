/*
 * Holds a collapsible group of measure view models with its own caption and brush. It starts
 * hidden, takes measures through AddMeasure into the list it inherits, and describes itself by
 * caption and item count.
 */
using System;
using System.Windows;
using System.Windows.Media;

using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General.List.GroupedList.Group {
    public class MeasureGroupVM : MeasureListVM {
        private string mCaption;
        private SolidColorBrush mColor;

        public System.Type GroupDataType { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public MeasureGroupVM() {
            // Groups begin collapsed, so they stay hidden until something sets VMVisibility.
            VMVisibility = Visibility.Collapsed;
        }

        #region Properties
        public SolidColorBrush Color {
            get {
                return mColor;
            }
            set {
                mColor = value;
                ThrowPropertyChangedEvent("Color");
            }
        }        
        public String Caption {
            get {
                return mCaption;
            }
            set {
                mCaption = value;
                // Raises its change notice under the name FunctionCaption.
                ThrowPropertyChangedEvent("FunctionCaption");
            }
        }
        #endregion

        #region Methods
        public void AddMeasure(AMeasureVM pMeasure) {
            this.Add(pMeasure);
        }

        public override string ToString() {
            // E.g. caption "Steuern" with three items gives "Steuern 3 Measures"; a null caption
            // leaves a leading space.
            return Caption + " " + Items.Count.ToString() + " Measures";
        }
        #endregion 
    }
}
