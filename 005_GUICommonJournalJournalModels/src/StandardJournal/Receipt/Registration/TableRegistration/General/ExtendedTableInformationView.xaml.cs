/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.General
{
    /// <summary>
    /// Interaction logic for ExtendedTableInformationView.xaml
    /// </summary>
    public partial class ExtendedTableInformationView : UserControl
    {
        public ExtendedTableInformationView()
        {
            InitializeComponent();
        }
    }
}
