/*
 * Code-behind for the service receipt view control; the constructor builds the XAML-defined
 * content through InitializeComponent and the class adds no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Service
{
    /// <summary>
    /// Interaktionslogik für ServiceReceiptView.xaml
    /// </summary>
    public partial class ServiceReceiptView : UserControl
    {
        #region Constructors
        public ServiceReceiptView()
        {
            InitializeComponent();
        }

        #endregion
        #region Methods
        #endregion
    }
}
