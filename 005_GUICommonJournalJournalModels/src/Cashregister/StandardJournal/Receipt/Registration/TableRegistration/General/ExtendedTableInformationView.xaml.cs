/*
 * WPF user control with no code-behind logic; everything it shows comes from its XAML markup.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.General
{
    /// <summary>
    /// Interaction logic for ExtendedTableInformationView.xaml
    /// </summary>
    public partial class ExtendedTableInformationView : UserControl
    {
        public ExtendedTableInformationView()
        {
            // Must run in the constructor, or the XAML-declared elements are never created.
            InitializeComponent();
        }
    }
}
