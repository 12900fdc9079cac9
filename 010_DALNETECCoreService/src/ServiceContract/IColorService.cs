/*
 * Declares how WPF solid brushes are handed out: random lists, with or without a count, or one
 * brush by int or long index.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace DALNETEC_Core.Service.ServiceContract
{
    interface IColorService
    {
        List<SolidColorBrush> GetRandomColors();

        List<SolidColorBrush> GetRandomColors(int pAmount);

        SolidColorBrush GetColorByIndex(long pIndex);

        SolidColorBrush GetColorByIndex(int pIndex);
    }
}
