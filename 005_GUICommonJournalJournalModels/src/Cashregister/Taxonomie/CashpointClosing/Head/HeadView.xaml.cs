/*
 * A WPF user control that has no code-side logic; its constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.Taxonomie.CashpointClosing.Head
{
    /// <summary>
    /// Interaktionslogik für HeadView.xaml
    /// </summary>
    public partial class HeadView : UserControl
    {
        public HeadView()
        {
            // This applies the markup to this instance and builds its visual tree.
            InitializeComponent();
        }
    }
}
