// A stand-in for WPF's Window and Orientation (PresentationFramework, not in mono): the view models
// hold a window they render receipts into and a filter orientation. Here a window is only shown
// or closed; nothing is drawn.
namespace System.Windows
{
    public class Window
    {
        public bool IsVisible { get; private set; }

        public void Show()
        {
            IsVisible = true;
        }

        public void Close()
        {
            IsVisible = false;
        }
    }
}

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
