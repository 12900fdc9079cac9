/*
 * A view model that loads values from a T and exports a T back.
 */
using System.Windows.Threading;

namespace TSE_GUICommon.General
{
    public interface IConvertableViewModel<T>
    {
        T Model { get; set; }
        void SetValues(T pModel);
        T ToDataTransferObject();
    }
}
