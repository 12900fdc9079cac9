/*
 * Supplies a fixed palette of eight solid brushes that all callers share. Callers can get the
 * whole list, its first entries, or one brush chosen by wrapping an index around the palette. The
 * brushes are created once and the same instances are always handed out, so a returned brush can
 * be found again in the full list.
 */
using GUI_Common_Journal.Common.ListViewModel;
using System.Collections.Generic;
using System.Windows.Media;

namespace GUI_Common_Journal.Helper.Colors {
    public static class ColorHelper {
        private static readonly List<SolidColorBrush> Brushes = new List<SolidColorBrush> {
            new SolidColorBrush(System.Windows.Media.Colors.White),
            new SolidColorBrush(System.Windows.Media.Colors.Blue),
            new SolidColorBrush(System.Windows.Media.Colors.Red),
            new SolidColorBrush(System.Windows.Media.Colors.Yellow),
            new SolidColorBrush(System.Windows.Media.Colors.BlueViolet),
            new SolidColorBrush(System.Windows.Media.Colors.Bisque),
            new SolidColorBrush(System.Windows.Media.Colors.Brown),
            new SolidColorBrush(System.Windows.Media.Colors.DarkGreen)
        };

        /// <summary>
        /// Returns the static list itself in declaration order, not a copy, so a caller's changes
        /// show up in every later call.
        /// </summary>
        public static List<SolidColorBrush> GetRandomColors() {
            return Brushes;
        }

        /// <summary>
        /// Copies the first pAmount brushes: 3 gives White, Blue and Red. The counter is already 1
        /// after the first add, so zero, negative amounts or amounts above eight return all eight.
        /// </summary>
        public static List<SolidColorBrush> GetRandomColors(int pAmount) {
            List<SolidColorBrush> lList = new List<SolidColorBrush>();

            int lCounter = 0;
            if(Brushes!=null)
                foreach (SolidColorBrush item in Brushes) {
                    lList.Add(item);
                    lCounter += 1;
                    if (lCounter == pAmount) {
                        break;
                    }
                }

            return lList;
        }

        public static SolidColorBrush GetColorByIndex(long pIndex) {
            return GetColorByIndex((int)pIndex);
        }

        public static SolidColorBrush GetColorByIndex(int pIndex) {
            if (Brushes != null) {
                // Wraps the index: 10 % 8 = 2 selects Red. A negative index gives a negative
                // remainder, which the list indexer rejects.
                return Brushes[pIndex % Brushes.Count];
            }
            return null;
        }
    }
}
