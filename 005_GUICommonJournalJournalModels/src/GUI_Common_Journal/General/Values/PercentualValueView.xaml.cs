/*
 * Code-behind for a WPF user control whose constructor only loads the component defined in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.General.Values {
    /// <summary>
    /// Interaction logic for PercentualValueView.xaml
    /// </summary>
    public partial class PercentualValueView : UserControl {
        public PercentualValueView() {
            InitializeComponent();
        }
    }
}
