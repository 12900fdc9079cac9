using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.General.Values {
    /// <summary>
    /// Interaction logic for DecimalValueView.xaml
    /// </summary>
    public partial class DecimalValueView : UserControl {
        /// <summary>
        /// Holds no logic of its own; the layout comes entirely from DecimalValueView.xaml.
        /// </summary>
        public DecimalValueView() {
            InitializeComponent();
        }
    } // End partial class
} // End namespace
