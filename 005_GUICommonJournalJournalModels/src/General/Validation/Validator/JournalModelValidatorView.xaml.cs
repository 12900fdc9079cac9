/*
 * Code-behind for the journal model validator view; it only loads the control's XAML-defined
 * content through InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Validator
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for JournalModelValidatorView.xaml
    /// </summary>
    public partial class JournalModelValidatorView : UserControl
    {
        public JournalModelValidatorView()
        {
            this.InitializeComponent();
        }
    }
}
