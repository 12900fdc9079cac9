/*
 * Code-behind for the validation test view; it only loads the control's XAML-defined content
 * through InitializeComponent.
 */
namespace GUI_Common_Journal.JournalModels.General.Validation.Validator.Test
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ValidationTestView.xaml
    /// </summary>
    public partial class ValidationTestView : UserControl
    {
        public ValidationTestView()
        {
            this.InitializeComponent();
        }
    }
}
