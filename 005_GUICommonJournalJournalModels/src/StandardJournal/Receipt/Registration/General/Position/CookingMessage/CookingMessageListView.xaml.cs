/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Position.CookingMessage
{
    /// <summary>
    /// Interaktionslogik für CookingMessageListView.xaml
    /// </summary>
    public partial class CookingMessageListView : UserControl
    {
        public CookingMessageListView()
        {
            InitializeComponent();
        }
    }
}
