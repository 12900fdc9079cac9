/*
 * Code-behind for a WPF user control listing payment types; its constructor only loads the
 * XAML-defined layout.
 */
namespace GUI_Common_Journal.JournalModels.StandardJournal.Metadata.PaymentTypes
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PaymentTypeListView.xaml
    /// </summary>
    public partial class PaymentTypeListView : UserControl
    {
        #region Constructors

        public PaymentTypeListView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
