/*
 * Code-behind for the grouped message list view; it only loads the control's XAML-defined content
 * through InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Message.List
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for GroupedMessageListView.xaml
    /// </summary>
    public partial class GroupedMessageListView : UserControl
    {
        public GroupedMessageListView()
        {
            this.InitializeComponent();
        }
    }
}
