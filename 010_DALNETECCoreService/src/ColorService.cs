/*
 * Hands out solid brushes from one fixed palette of eight colours: the whole list, its first
 * entries, or a single brush picked by an index that wraps around.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DALNETEC_Core.Service.ServiceContract;

namespace DALNETEC_Core.Service {
  public class ColorService : IColorService {
    readonly List<SolidColorBrush> mBrushes = new List<SolidColorBrush> { new SolidColorBrush(Colors.White), new SolidColorBrush(Colors.Blue), new SolidColorBrush(Colors.Red), new SolidColorBrush(Colors.Yellow), new SolidColorBrush(Colors.BlueViolet), new SolidColorBrush(Colors.Bisque), new SolidColorBrush(Colors.Brown), new SolidColorBrush(Colors.DarkGreen) };

    public List<SolidColorBrush> GetRandomColors() {
      return this.mBrushes;
    }

    /// <summary>
    /// Copies brushes in palette order and stops once pAmount are taken. For example, 3 gives
    /// White, Blue, Red, while zero, a negative value or anything above eight returns all eight.
    /// </summary>
    public List<SolidColorBrush> GetRandomColors(int pAmount)
    {
      var colors = new List<SolidColorBrush>();
      var c = 0;
      
      foreach ( var mBrush in mBrushes ) {
        colors.Add(mBrush);
        c += 1;
        if (c == pAmount) {
          break;
        }
      }

      return colors;

    }

    public SolidColorBrush GetColorByIndex(long pIndex) {
      return this.GetColorByIndex((int)pIndex);
    }

    public SolidColorBrush GetColorByIndex(int pIndex) {
      // The index wraps by the palette size, so 10 gives 10 % 8 = 2, which is Red. A negative
      // index leaves a negative remainder, which ElementAt rejects.
      return this.mBrushes.ElementAt(pIndex % this.mBrushes.Count);
    }
  }
}
