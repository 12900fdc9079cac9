/*
 * Offers the shared palette from ColorHelper as a selectable list and lets callers select a brush
 * by an index that wraps around the palette. Items holds the same brush objects ColorHelper
 * returns, so SelectColor finds the one GetColorByIndex picked. A brush that is not in the list
 * leaves the selection unchanged.
 */
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace GUI_Common_Journal.Helper.Colors.ColorSelection {
    public class ColorSelectionVM : ListVM<SolidColorBrush> {
        public ColorSelectionVM() {
            List<SolidColorBrush> lList= ColorHelper.GetRandomColors();
            if (lList != null) {
                foreach (SolidColorBrush item in lList) { 
                    Add(item);
                }
            }
        }

        public void SelectRandomColor(int pIndex) {
            SolidColorBrush lColor= ColorHelper.GetColorByIndex(pIndex);
            SelectColor(lColor);
        }

        private void SelectColor(SolidColorBrush pColor) {
            if (Items != null) {
                foreach (SolidColorBrush item in Items) {
                    if(item!=null && item.Equals(pColor)) {
                        SelectItem(item, false);
                        break;
                    }
                }
            }
        }
    }
}
