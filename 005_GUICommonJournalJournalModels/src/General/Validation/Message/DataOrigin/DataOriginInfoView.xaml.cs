/*
 * Code-behind for the data-origin view; it only loads the control's XAML-defined content through
 * InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message.DataOrigin
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DataOriginInfoView.xaml
    /// </summary>
    public partial class DataOriginInfoView : UserControl
    {
        public DataOriginInfoView()
        {
            this.InitializeComponent();
        }
    }
}
