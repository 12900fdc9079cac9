using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.General.Currency {
    /// <summary>
    /// Interaction logic for CurrencyValueView.xaml
    /// </summary>
    public partial class CurrencyValueView : UserControl {
        /// <summary>
        /// Holds no logic of its own; the layout comes entirely from CurrencyValueView.xaml.
        /// </summary>
        public CurrencyValueView()
        {
            InitializeComponent();
        }
    } // End partial class
} // End namespace
